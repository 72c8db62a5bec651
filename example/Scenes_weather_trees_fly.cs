/*
 * Registers three scene builders under the names weather, trees and fly, and each builder creates
 * its objects from nothing. Weather makes a main camera and a weather object wired with lights,
 * sounds and four sky boxes. Trees makes a ground, a terrain and a tree creator with two hidden
 * tree models. Fly makes a main camera with a flying script over an animated water surface.
 */
using System.Collections.Generic;
using UnityEngine;

// The scenes of the sky and clock (weather), the tree editor (trees) and the free camera (fly).
public static partial class Scenes
{
	static void RegisterWeatherTreesFly ()
	{
		scenes ["weather"] = Weather;
		scenes ["trees"] = Trees;
		scenes ["fly"] = Fly;
	}

	static void Weather ()
	{
		GameObject cam = Obj ("Camera", null, 0, 2, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		GameObject w = Obj ("Weather");
		Add<sc_weather> (w,
			("sky_box", new Material { name = "skybox" }),
			("light_0", Obj ("Sun").AddComponent<Light> ()),
			("light_1", Obj ("Fill").AddComponent<Light> ()),
			("audio_source", Obj ("Rain sound").AddComponent<AudioSource> ()),
			("audio_source_thunder", Obj ("Thunder sound").AddComponent<AudioSource> ()),
			("sound_thunder", new AudioClip[] { new AudioClip () }),
			("color_thunder", new [] { Color.white }),
			("gui_style_0", new GUIStyle ()),
			("sky_box_day", new ClassSkyBox { _index = 0 }),
			("sky_box_night", new ClassSkyBox { _index = 1 }),
			("sky_box_evening", new ClassSkyBox { _index = 2 }),
			("sky_box_clouds", new ClassSkyBox { _index = 3 }),
			("time", new Vector2 (8, 50)),
			("time_speed", 10f));
	}

	// A tree: its LOD children and collider, each with a small mesh and a renderer.
	static Transform TreeModel (string name, Material material, Transform prefabs)
	{
		// Each model hangs under the prefabs object, whose deactivation keeps the models out of
		// the visible scene while the creator can still reference them.
		GameObject tree = Obj (name, prefabs);
		foreach (string part in new [] { "tree_LOD1", "tree_LOD2", "collider" }) {
			GameObject p = Obj (part, tree.transform);
			p.AddComponent<MeshFilter> ().sharedMesh = Quad ();
			p.AddComponent<MeshRenderer> ().sharedMaterials = new [] { material };
		}
		return tree.transform;
	}

	static void Trees ()
	{
		// Centred at 500 and 1000 wide, the ground box spans 0 to 1000 on x and z, the same area
		// as the 1000 by 1000 terrain placed at the origin.
		GameObject ground = Obj ("Ground", null, 500, -1, 500);
		Box (ground, new Vector3 (1000, 2, 1000));
		GameObject terrain = Obj ("Terrain");
		terrain.AddComponent<Terrain> ().terrainData = new TerrainData { size = new Vector3 (1000, 100, 1000) };
		Material bark = new Material { name = "bark" }, leaves = new Material { name = "leaves" };
		Transform prefabs = Obj ("Prefabs").transform;
		prefabs.gameObject.SetActive (false);
		GameObject creator = Obj ("TreeCreator");
		TreeCreatorObject trees = creator.AddComponent<TreeCreatorObject> ();
		// Each tree type holds one model and is marked to be created; the oak uses the bark
		// material and the pine the leaves.
		trees.tree = new [] {
			new ClassTreeType { create = true, tree = new List<Transform> { TreeModel ("oak", bark, prefabs) } },
			new ClassTreeType { create = true, tree = new List<Transform> { TreeModel ("pine", leaves, prefabs) } } };
		Add<TreeCreator> (creator, ("brush_size", 25), ("brush_strength", 40), ("tree_scale_min", 10), ("tree_scale_max", 20),
			("tree_scale_ymin", 10), ("tree_scale_ymax", 20), ("random_angle", 5), ("LOD_group_distance", 250));
		Obj ("brush", creator.transform, 300, 0, 300);
	}

	static void Fly ()
	{
		GameObject cam = Obj ("Camera", null, 0, 10, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<sc_camera_fly> ();
		GameObject water = Obj ("Water");
		water.AddComponent<MeshRenderer> ().sharedMaterials = new [] { new Material { name = "water" } };
		Add<AnimateUnderwater> (water, ("texture1Speed", new Vector2 (1, 0)), ("texture2Speed", new Vector2 (0, 1)),
			("distort1Speed", new Vector2 (2, 0)), ("distort2Speed", new Vector2 (0, 2)));
	}
}

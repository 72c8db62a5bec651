/*
 * Covers three scenes, each with its own test class. WeatherTests step frames and read
 * sc_weather's clock, period, light strength, skybox index and rain sound. TreeCreatorTests call
 * TreeCreator's editing methods directly and count or place the children of its folder objects.
 * FlyTests set input axes and compare the camera against speed times the 0.02 s frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeatherTests : SceneTest
{
	[Fact]
	public void Clock_advances_time_speed_minutes_a_second_and_the_hour_sets_the_period ()
	{
		Load ("weather");
		sc_weather w = One<sc_weather> ();
		// Rain is turned off so that no rain roll changes the light or sound while the clock is
		// checked.
		w.rain_probability = 0;
		Assert.Equal (_Time.morning, w._time);
		Frames (30);
		// A minute range of 54–56 allows for the frame step landing either side of a whole minute;
		// at 9:00 the period turns from morning to day.
		Assert.Equal (8, w.time.x);
		Assert.InRange (w.time.y, 54, 56);
		Frames (30);
		Assert.Equal (new Vector2 (9, 0), w.time);
		Assert.Equal (_Time.day, w._time);
		// the day's light follows the morning's, whose sky is the same
		Assert.Equal (w.light_str_day, w.light_str_max);
		Assert.Contains ("Время: 9:0", Screen ());
		Assert.Contains ("День", Screen ());
		// 15:55 plus 36 frames crosses 16:00, where evening begins; the forced blend of 1 is
		// cleared, and blend_max ends at 0.
		w.SetTime (new Vector2 (15, 55));
		w.blend = 1;
		Frames (36);
		Assert.Equal (_Time.evening, w._time);
		Assert.Equal (w.light_str_evening, w.light_str_max);
		Assert.Equal (0, w.blend_max);
	}

	[Fact]
	public void SetTime_sets_period_light_and_skybox_at_once ()
	{
		Load ("weather");
		sc_weather w = One<sc_weather> ();
		// SetTime applies period, light and skybox in the same call, with no frame stepped.
		w.SetTime (new Vector2 (2, 0));
		Assert.Equal (_Time.night, w._time);
		Assert.Equal (w.light_str_night, w.light_str_max);
		w.SetTime (new Vector2 (17, 0));
		Assert.Equal (_Time.evening, w._time);
		Assert.Equal (w.sky_box_evening._index, w.index);
	}

	[Fact]
	public void Rain_rolled_on_an_hour_change_starts_the_rain_sound ()
	{
		Load ("weather");
		sc_weather w = One<sc_weather> ();
		w.rain_probability = 0;
		Frames (50);
		Assert.False (w.audio_source.isPlaying);
		w.rain_probability = 100;
		// 305 frames give the clock time to cross an hour, when rain is rolled; a probability of
		// 100 always starts the sound.
		Frames (61 * 5);
		Assert.True (w.audio_source.isPlaying);
	}
}

public class TreeCreatorTests : SceneTest
{
	static TreeCreator Creator () => One<TreeCreator> ();
	static Transform Folder (string name) => GameObject.Find (name).transform;

	[Fact]
	public void Awake_makes_the_folders_and_CreateForest_plants_spaced_trees_on_the_ground ()
	{
		Load ("trees");
		TreeCreator c = Creator ();
		// Awake makes the four folders under a "Trees" parent before any tree is planted.
		foreach (string f in new [] { "TreeChild", "LodGroup", "CombineMesh", "OtherTrees" }) Assert.Equal ("Trees", Folder (f).parent.name);
		c.CreateForest ();
		Transform trees = Folder ("TreeChild");
		Assert.True (trees.childCount > 20);
		var old = Enumerable.Range (0, trees.childCount).Select (i => trees.GetChild (i).position).ToList ();
		// Planted trees sit at ground height 0, to three decimals.
		Assert.All (old, p => Assert.Equal (0, p.y, 3));
		c.brush.position += new Vector3 (10, 0, 0);
		c.CreateForest ();
		// Trees planted after the brush moves keep at least 200 / brush_strength from every
		// earlier tree on the XZ plane.
		float spacing = 200 / c.brush_strength;
		for (int i = old.Count; i < trees.childCount; i++)
			Assert.All (old, p => Assert.True (Vector2.Distance (new Vector2 (p.x, p.z), new Vector2 (trees.GetChild (i).position.x, trees.GetChild (i).position.z)) >= spacing));
	}

	[Fact]
	public void DeleteTree_removes_the_trees_within_the_brush ()
	{
		Load ("trees");
		TreeCreator c = Creator ();
		c.CreateForest ();
		c.brush.position += new Vector3 (20, 0, 0);
		c.DeleteTree ();
		// One frame lets the destroyed trees leave the hierarchy before the remaining ones are
		// counted.
		Frames (1);
		Transform trees = Folder ("TreeChild");
		Assert.True (trees.childCount > 0);
		for (int i = 0; i < trees.childCount; i++)
			Assert.True (Vector3.Distance (new Vector3 (trees.GetChild (i).position.x, 0, trees.GetChild (i).position.z), new Vector3 (c.brush.position.x, 0, c.brush.position.z)) >= c.brush_size);
	}

	[Fact]
	public void Saved_trees_come_back_at_their_places_and_other_trees_get_mesh_colliders ()
	{
		Load ("trees");
		TreeCreator c = Creator ();
		c.CreateForest ();
		// Moves every tree out of TreeChild into OtherTrees, each with a MeshCollider on its
		// "collider" child.
		c.AddToOtherTree ();
		Transform other = Folder ("OtherTrees");
		Assert.Equal (0, Folder ("TreeChild").childCount);
		Assert.NotNull (other.GetChild (0).Find ("collider").GetComponent<MeshCollider> ());
		c.brush.position += new Vector3 (100, 0, 0);
		c.CreateForest ();
		int child = Folder ("TreeChild").childCount, others = other.childCount;
		Vector3 first = other.GetChild (0).position;
		// Saving, clearing both folders and recreating gives back the same counts and the exact
		// first position.
		c.SaveTrees (true);
		c.DeleteAllTree ();
		c.DeleteOtherTree ();
		Assert.Equal (0, other.childCount);
		c.CreateSavedTrees ();
		Assert.Equal (child, Folder ("TreeChild").childCount);
		Assert.Equal (others, other.childCount);
		Assert.True (first == other.GetChild (0).position);
		Assert.NotNull (other.GetChild (0).Find ("collider").GetComponent<MeshCollider> ());
		// models without a collider come back too
		foreach (ClassTreeType t in c.GetComponent<TreeCreatorObject> ().tree) Object.DestroyImmediate (t.tree [0].Find ("collider").gameObject);
		c.DeleteOtherTree ();
		c.CreateSavedTrees ();
		Assert.Equal (others, other.childCount);
	}

	[Fact]
	public void CreateCombineMesh_leaves_one_combined_mesh_per_material_with_a_lod_group ()
	{
		Load ("trees");
		TreeCreator c = Creator ();
		c.CreateForest ();
		int trees = Folder ("TreeChild").childCount;
		c.CreateCombineMesh ();
		Transform combined = Folder ("CombineMesh");
		// One material gives one combined object. Its LOD_1 holds two meshes with 4 vertices per
		// tree in all, and its LODGroup has two levels.
		Assert.Equal (1, combined.childCount);
		Assert.Equal (0, Folder ("LodGroup").childCount);
		Assert.Equal (0, Folder ("TreeChild").childCount);
		Transform lod1 = combined.GetChild (0).Find ("LOD_1");
		Assert.Equal (2, lod1.childCount);
		int vertices = Enumerable.Range (0, 2).Sum (i => lod1.GetChild (i).GetComponent<MeshFilter> ().mesh.vertices.Length);
		Assert.Equal (trees * 4, vertices);
		Assert.Equal (2, combined.GetChild (0).GetComponent<LODGroup> ().lodCount);
		// a second run adds its own group and leaves the first one's LODGroup and colliders single
		c.CreateForest ();
		c.CreateCombineMesh ();
		Assert.Equal (2, combined.childCount);
		for (int i = 0; i < 2; i++) {
			Assert.Single (combined.GetChild (i).gameObject.GetComponents<LODGroup> ());
			Transform col = combined.GetChild (i).Find ("collider");
			for (int j = 0; j < col.childCount; j++) Assert.Single (col.GetChild (j).gameObject.GetComponents<MeshCollider> ());
		}
		c.DeleteComMesh ();
		Assert.Equal (0, combined.childCount);
	}
}

public class FlyTests : SceneTest
{
	[Fact]
	public void Axes_move_along_the_facing_and_the_mouse_turns ()
	{
		Load ("fly");
		sc_camera_fly fly = One<sc_camera_fly> ();
		fly.transform.eulerAngles = new Vector3 (0, 90, 0);
		Vector3 start = fly.transform.position;
		Input.SetAxis ("Vertical", 1);
		Frames (1);
		// One 0.02 s frame at yaw 90 moves the camera along +x by speed × 0.02.
		Assert.True (start + new Vector3 (fly.speed * 0.02f, 0, 0) == fly.transform.position);
		Input.SetAxis ("Mouse X", 1);
		Frames (1);
		// Mouse X turns the yaw by rotation_speed × 0.02 a frame.
		Assert.Equal (90 + fly.rotation_speed * 0.02f, fly.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void Underwater_offsets_follow_time_and_a_tenth_of_the_speeds ()
	{
		Load ("fly");
		Frames (49);
		Material m = One<AnimateUnderwater> ().GetComponent<Renderer> ().material;
		// The texture offsets track Time.time × 0.1 on _Texture1 x and × 0.2 on _DistortionMap2 y.
		Assert.Equal (Time.time * 0.1f, m.GetTextureOffset ("_Texture1").x, 4);
		Assert.Equal (Time.time * 0.2f, m.GetTextureOffset ("_DistortionMap2").y, 4);
	}
}

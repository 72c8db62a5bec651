/*
 * Paints trees onto scene colliders in the editor and then bakes them for runtime. A brush circle
 * follows the mouse, and trees are instantiated in rings around it from prefab lists held by a
 * TreeCreatorObject on the same GameObject. Placed trees sit under a "Trees" root in a TreeChild
 * container. From there they can be grouped into per-chunk LOD groups and merged into combined
 * meshes, moved into OtherTrees with mesh colliders, or recorded into save_tree and respawned.
 * Awake must run first, because nearly every method uses brush and the container transforms it
 * finds or creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Awake run in the editor, so the brush and containers exist while
/// painting.
/// </summary>
[Serializable]
[ExecuteInEditMode]
public class TreeCreator : MonoBehaviour{
	/// <summary>
	/// Snapshot lists: the delete and move methods copy a container's children here first, since
	/// destroying or reparenting while walking childCount would shift the indices.
	/// </summary>
	public List<Transform> object_temp;
	public List<Transform> tree_temp;
	public List<Transform> tree_collision;
	public List<Transform> tree_point;
	/// <summary>
	/// Indices into TreeCreatorObject.tree whose create flag is set, rebuilt by AddTreeType;
	/// CreateTree and CreateSavedTrees pick from it at random.
	/// </summary>
	public List<int> tree_type;
	public List<Transform> LOD_group_temp;
	/// <summary>
	/// Position, rotation, local scale and container code of trees recorded by SaveTrees, replayed
	/// by CreateSavedTrees.
	/// </summary>
	public List<ClassSaveTree> save_tree;
	public Transform brush;
	public Transform tree_ob;
	public Transform tree_child_ob;
	public Transform lod_group_ob;
	public Transform combine_mesh_ob;
	public Transform other_trees_ob;
	public bool can_build;
	/// <summary>
	/// While set, UpdateScene leaves the brush where it is and the gizmo turns cyan.
	/// </summary>
	public bool freeze;
	public bool random_scale;
	public bool scale_y;
	/// <summary>
	/// When set, trees are aligned to the ground normal under them instead of getting a random
	/// tilt.
	/// </summary>
	public bool normal;
	public int tree_count;
	public int save_tree_count;
	public int brush_size;
	public int brush_strength;
	/// <summary>
	/// Scale limits are in tenths: CreateTree multiplies by 0.1, so a value of 8 gives a scale of
	/// 0.8.
	/// </summary>
	public int tree_scale_min;
	public int tree_scale_max;
	public int tree_scale_ymin;
	public int tree_scale_ymax;
	public int random_angle;
	/// <summary>
	/// Height above the ground in hundredths of a unit; 50 lifts each tree by 0.5.
	/// </summary>
	public int height;
	/// <summary>
	/// Side length of the square chunks in CreateLODGroup; it must be above zero because the
	/// terrain size is divided by it.
	/// </summary>
	public int LOD_group_distance;
	public TreeCreator (){
		object_temp = new List<Transform>();
		tree_temp = new List<Transform>();
		tree_collision = new List<Transform>();
		tree_point = new List<Transform>();
		tree_type = new List<int>();
		LOD_group_temp = new List<Transform>();
		save_tree = new List<ClassSaveTree>();
	}
	/// <summary>
	/// Looks up the brush child and a scene object named "Trees", creating them if they are
	/// missing. It then finds or creates the four named containers under Trees.
	/// </summary>
	public void Awake (){
		brush = transform.Find("brush");
		if(GameObject.Find("Trees")){tree_ob = GameObject.Find("Trees").transform;}
		if(!(brush)){
			GameObject ob = new GameObject();
			ob.name = "brush";
			brush = ob.transform;
			brush.parent = transform;
		}
		if(!(tree_ob)){
			GameObject ob = new GameObject();
			ob.name = "Trees";
			tree_ob = ob.transform;
		}
		tree_child_ob = tree_ob.Find("TreeChild");
		lod_group_ob = tree_ob.Find("LodGroup");
		combine_mesh_ob = tree_ob.Find("CombineMesh");
		other_trees_ob = tree_ob.Find("OtherTrees");
		if(!(tree_child_ob) && tree_ob){
			GameObject ob = new GameObject();
			ob.name = "TreeChild";
			tree_child_ob = ob.transform;
			tree_child_ob.parent = tree_ob;
		}
		if(!(lod_group_ob) && tree_ob){
			GameObject ob = new GameObject();
			ob.name = "LodGroup";
			lod_group_ob = ob.transform;
			lod_group_ob.parent = tree_ob;
		}
		if(!(combine_mesh_ob) && tree_ob){
			GameObject ob = new GameObject();
			ob.name = "CombineMesh";
			combine_mesh_ob = ob.transform;
			combine_mesh_ob.parent = tree_ob;
		}
		if(!(other_trees_ob) && tree_ob){
			GameObject ob = new GameObject();
			ob.name = "OtherTrees";
			other_trees_ob = ob.transform;
			other_trees_ob.parent = tree_ob;
		}
	}
	/// <summary>
	/// Draws the brush as a circle of radius brush_size, 5 units above the brush, using 36 chords
	/// of 10 degrees each.
	/// </summary>
	public void OnDrawGizmos (){
		if(can_build && brush){
			Gizmos.color = Color.blue;
			if(freeze){Gizmos.color = Color.cyan;}
			int seg = 10;
			int segs = (360 / seg);
			Vector3 spos = brush.position + new Vector3(0, 5, 0);
			for(int i=0; i<segs; i++){Gizmos.DrawLine(RotPos(spos, i * seg, brush_size), RotPos(spos, (i +1) * seg, brush_size));}
		}
	}
	public void UpdateInspector (){tree_count = tree_child_ob.childCount;}
	/// <summary>
	/// TerrainPosition reads Event.current, so this must be called during an editor GUI or scene
	/// event.
	/// </summary>
	public void UpdateScene (){if(!(freeze)){brush.position = TerrainPosition();}}
	public void CreateForest (){
		float area;
		int ii;
		float density;
		// Sets the number of rings with integer math. For example, with strength 40 and size 30:
		// 40 * (1 + 3) / 20 = 8, so the loop makes 9 passes, with ring radii (30 / 8) * i = 0, 3,
		// 6 … 24.
		int number = brush_strength * (1 + (brush_size / 10)) / 20;
		// Both lists must be filled before placing trees. Only trees that already exist are in the
		// collision list, so new trees from this pass never block each other.
		AddTreeType();
		AddTreeCollision();
		for(int i=0; i<number+1; i++){
			if(number <= 0){number = 1;}
			area = (brush_size / number) * i;
			// The tree count grows with the ring radius: at area 3, 40 * 1.3 / 5 = 10.4, which
			// gives 10 trees spaced 36 degrees apart. The centre pass is forced to a single tree.
			ii = (int)(brush_strength * (1 + (area / 10)) / 5);
			if(i == 0){ii = 1;}
			density = 360f / ii;
			for(int j=0; j<ii; j++){CreateTree(RotPos(brush.position, j * density, area));}
		}
	}
	public void CreateTree (Vector3 _position){
		TreeCreatorObject tc_ob = (TreeCreatorObject)GetComponent(typeof(TreeCreatorObject));
		Vector3 position;
		RaycastHit hit;
		float scale_x = 0.1f * tree_scale_min;
		float scale_y = 0.1f * tree_scale_ymin;
		Vector3 random_pos;
		// Needs at least one enabled type in tree_type; an empty list leaves nothing valid to
		// index.
		int index = tree_type[UnityEngine.Random.Range(0, tree_type.Count)];
		// Jitter is ±50 / brush_strength on x and z, so a strength of 40 moves a tree up to 1.25
		// units each way.
		random_pos = new Vector3(UnityEngine.Random.Range(-(100f/brush_strength)/2, (100f/brush_strength)/2), 0, UnityEngine.Random.Range(-(100f/brush_strength)/2, (100f/brush_strength)/2));
		position = _position + random_pos;
		if(random_scale){
			scale_x = UnityEngine.Random.Range(0.1f * tree_scale_min, 0.1f * tree_scale_max);
			scale_y = UnityEngine.Random.Range(0.1f * tree_scale_ymin, 0.1f * tree_scale_ymax);
		}
		// A tree is placed only if no nearby existing tree lies within the spacing checked by
		// HitTree.
		if(HitTree(position)){
			// Casts down from 1000 units above over 2000 units and drops the tree onto the first
			// collider hit. On a miss, the brush height is kept.
			if(Physics.Raycast(position + new Vector3(0, 1000, 0), new Vector3(0, -1, 0), out hit, 2000)){position.y = hit.point.y + (height * 0.01f);}
			Transform tr = UnityEngine.Object.Instantiate(tc_ob.tree[index].tree[UnityEngine.Random.Range(0, tc_ob.tree[index].tree.Count)]);
			tr.position = position;
			if(normal){tr.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);}
			else{
				// The integer Range excludes its upper bound, so the tilt runs from -random_angle
				// to random_angle - 1 and the yaw from 0 to 359.
				int x = UnityEngine.Random.Range(-random_angle, random_angle);
				Vector3 euler_x = tr.eulerAngles;
				euler_x.x = x;
				tr.eulerAngles = euler_x;
				int z = UnityEngine.Random.Range(-random_angle, random_angle);
				Vector3 euler_z = tr.eulerAngles;
				euler_z.z = z;
				tr.eulerAngles = euler_z;
				int y = UnityEngine.Random.Range(0,360);
				Vector3 euler_y = tr.eulerAngles;
				euler_y.y = y;
				tr.eulerAngles = euler_y;
			}
			tr.transform.parent = tree_child_ob;
			// The field scale_y (not the local variable) chooses between separate height scaling
			// and uniform scaling.
			if(!(this.scale_y)){scale_y = scale_x;}
			tr.transform.localScale = new Vector3(scale_x, scale_y, scale_x);
		}
	}
	public Transform CreateTreePoint (Vector3 _position){
		GameObject ob = new GameObject();
		ob.name = "tree_point";
		ob.transform.parent = transform;
		tree_point.Add(ob.transform);
		return ob.transform;
	}
	/// <summary>
	/// Collects the existing trees whose horizontal distance from the brush is under brush_size +
	/// 20, so HitTree checks only those.
	/// </summary>
	public void AddTreeCollision (){
		tree_collision.Clear();
		float distance;
		for(int i=0; i<tree_child_ob.childCount; i++){
			distance = Vector3.Distance(new Vector3(brush.position.x, 0, brush.position.z), new Vector3(tree_child_ob.GetChild(i).position.x, 0, tree_child_ob.GetChild(i).position.z));
			if(!(distance >= brush_size + 20)){tree_collision.Add(tree_child_ob.GetChild(i).transform);}
		}
	}
	/// <summary>
	/// Returns true when the spot is free. The spacing uses integer division, so strength 40 needs
	/// 5 units, and any strength above 200 gives 0, which blocks nothing. A strength of zero cannot
	/// be used.
	/// </summary>
	public bool HitTree (Vector3 _position){
		float distance;
		for(int i=0; i<tree_collision.Count; i++){
			if(tree_collision[i]){
				distance = Vector3.Distance(new Vector3(tree_collision[i].position.x, 0, tree_collision[i].position.z), new Vector3(_position.x, 0, _position.z));
				if(!(distance >= 200 / brush_strength)){return false;}
			}
		}
		return true;
	}
	/// <summary>
	/// Adds the index of each tree type whose create flag is set.
	/// </summary>
	public void AddTreeType (){
		TreeCreatorObject tc_ob = (TreeCreatorObject)GetComponent(typeof(TreeCreatorObject));
		tree_type.Clear();
		for(int i=0; i<tc_ob.tree.Length; i++){if(tc_ob.tree[i].create){tree_type.Add(i);}}
	}
	/// <summary>
	/// Splits the object named "Terrain" into square chunks and builds one LODGroup per chunk that
	/// holds trees. The counts are truncated: a 1000-wide terrain with 300-unit chunks gives 3
	/// columns covering 900, so trees past that stay in TreeChild. Trees exactly on a chunk line
	/// also fail the strict tests.
	/// </summary>
	public void CreateLODGroup (){
		Transform ter = GameObject.Find("Terrain").transform;
		Terrain te = (Terrain)ter.GetComponent(typeof(Terrain));
		TerrainData terrain = te.terrainData;
		int terrain_width_count = (int)(terrain.size.x / LOD_group_distance);
		int terrain_height_count = (int)(terrain.size.z / LOD_group_distance);
		Vector3 pos;
		Vector3 ter_pos = ter.position;
		float chunk_x = 0f;
		float chunk_z = 0f;
		Vector3 group_pos = new Vector3();
		LOD_group_temp.Clear();
		for(int i=0; i<terrain_width_count; i++){
			chunk_x = ter_pos.x + i * LOD_group_distance;
			for(int j=0; j<terrain_height_count; j++){
				LOD_group_temp.Clear();
				chunk_z = ter_pos.z + j * LOD_group_distance;
				for(int k=0; k<tree_child_ob.childCount; k++){
					pos = tree_child_ob.GetChild(k).position;
					if(!(pos.x <= chunk_x) && !(pos.x >= chunk_x + LOD_group_distance) && !(pos.z <= chunk_z) && !(pos.z >= chunk_z + LOD_group_distance)){
						LOD_group_temp.Add(tree_child_ob.GetChild(k).transform);
						// The group is positioned at the last tree found in the chunk.
						group_pos = pos;
					}
				}
				if(LOD_group_temp.Count > 0){
					GameObject main_ob = new GameObject();
					GameObject lod1_ob = new GameObject();
					GameObject lod2_ob = new GameObject();
					GameObject col_ob = new GameObject();
					// The children are parented while main_ob is still at the origin, so they keep
					// zero local offsets and move with it. CombineMesh relies on this alignment.
					lod1_ob.transform.parent = main_ob.transform;
					lod2_ob.transform.parent = main_ob.transform;
					col_ob.transform.parent = main_ob.transform;
					main_ob.transform.position = group_pos;
					main_ob.name = "LOD_group";
					lod1_ob.name = "LOD_1";
					lod2_ob.name = "LOD_2";
					col_ob.name = "collider";
					main_ob.transform.parent = lod_group_ob;
					lod1_ob.transform.parent = main_ob.transform;
					lod2_ob.transform.parent = main_ob.transform;
					LODGroup lod_group = (LODGroup)main_ob.AddComponent(typeof(LODGroup));
					LOD[] lods = new LOD[2];
					Renderer[] _renderers = new Renderer[LOD_group_temp.Count];
					Renderer[] _renderers2 = new Renderer[LOD_group_temp.Count];
					// Moves each tree's tree_LOD1, tree_LOD2 and collider children into the shared
					// containers, then destroys the emptied tree root. A missing part leaves a
					// null slot in the renderer array.
					for(int k=0; k<LOD_group_temp.Count;k++){
						Transform lod1 = LOD_group_temp[k].Find("tree_LOD1");
						Transform lod2 = LOD_group_temp[k].Find("tree_LOD2");
						Transform col = LOD_group_temp[k].Find("collider");
						if(col){col.parent = col_ob.transform;}
						if(lod1){
							lod1.parent = lod1_ob.transform;
							_renderers[k] = lod1.GetComponent<Renderer>();
						}
						if(lod2){
							lod2.parent = lod2_ob.transform;
							_renderers2[k] = lod2.GetComponent<Renderer>();
						}
						UnityEngine.Object.DestroyImmediate(LOD_group_temp[k].gameObject);
					}
					// Unity shows lods[0] while the group's screen-relative height is above 1.0
					// and lods[1] down to 0.1, and culls it below that.
					lods[0] = new LOD(1.0f, _renderers);
					lods[1] = new LOD(0.1f, _renderers2);
					lod_group.SetLODS(lods);
					lod_group.RecalculateBounds();
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds the LOD groups from TreeChild and merges each group's LOD_1, LOD_2 and collider
	/// parts into one mesh per material under CombineMesh. It then deletes the intermediate LOD
	/// groups.
	/// </summary>
	public void CreateCombineMesh (){
		TreeCreatorObject tc_ob = (TreeCreatorObject)GetComponent(typeof(TreeCreatorObject));
		CreateLODGroup();
		int old_count = combine_mesh_ob.childCount;
		for(int i=0; i<lod_group_ob.childCount; i++){
			GameObject main_ob = new GameObject();
			GameObject lod1_ob = new GameObject();
			GameObject lod2_ob = new GameObject();
			GameObject col_ob = new GameObject();
			// The name is taken before parenting, so numbering continues from earlier runs: with 3
			// existing children this one is "CombineMesh3".
			main_ob.name = "CombineMesh" + combine_mesh_ob.childCount;
			lod1_ob.name = "LOD_1";
			lod2_ob.name = "LOD_2";
			col_ob.name = "collider";
			Vector3 group_pos = lod_group_ob.GetChild(i).position;
			lod1_ob.transform.parent = main_ob.transform;
			lod2_ob.transform.parent = main_ob.transform;
			col_ob.transform.parent = main_ob.transform;
			main_ob.transform.position = group_pos;
			main_ob.transform.parent = combine_mesh_ob;
			GameObject lod_object = lod_group_ob.GetChild(i).Find("LOD_1").gameObject;
			GameObject lod_object2 = lod_group_ob.GetChild(i).Find("LOD_2").gameObject;
			GameObject col_object = lod_group_ob.GetChild(i).Find("collider").gameObject;
			if(lod_object){CombineMesh(lod_object, lod1_ob);}
			if(lod_object2){CombineMesh(lod_object2, lod2_ob);}
			if(col_object){CombineMesh(col_object, col_ob);}
		}
		// This pass covers only the children made above; those from earlier runs already have their
		// LODGroup and colliders.
		for(int i=old_count; i<combine_mesh_ob.childCount; i++){
			Transform lod_group1 = combine_mesh_ob.GetChild(i).Find("LOD_1");
			Transform lod_group2 = combine_mesh_ob.GetChild(i).Find("LOD_2");
			Transform col_group = combine_mesh_ob.GetChild(i).Find("collider");
			LODGroup lod_group = (LODGroup)combine_mesh_ob.GetChild(i).gameObject.AddComponent(typeof(LODGroup));
			LOD[] lods = new LOD[2];
			Renderer[] _renderers = new Renderer[lod_group1.childCount];
			Renderer[] _renderers2 = new Renderer[lod_group2.childCount];
			for(int j=0; j<lod_group1.childCount;j++){_renderers[j] = lod_group1.GetChild(j).GetComponent<Renderer>();}
			for(int j=0; j<lod_group2.childCount;j++){_renderers2[j] = lod_group2.GetChild(j).GetComponent<Renderer>();}
			for(int j=0; j<col_group.childCount;j++){
				// With no mesh assigned, a MeshCollider added next to a MeshFilter takes that
				// filter's mesh. The renderer is then hidden so the collision geometry is not
				// drawn.
				MeshCollider coll = (MeshCollider)col_group.GetChild(j).gameObject.AddComponent(typeof(MeshCollider));
				if(col_group.GetChild(j).GetComponent(typeof(MeshRenderer))){((MeshRenderer)col_group.GetChild(j).GetComponent(typeof(MeshRenderer))).enabled = false;}
				if(tc_ob.ph_material){coll.material = tc_ob.ph_material;}
			}
			lods[0] = new LOD(1.0f, _renderers);
			lods[1] = new LOD(0.1f, _renderers2);
			lod_group.SetLODS(lods);
			lod_group.RecalculateBounds();
		}
		DeleteLODGroup();
	}
	/// <summary>
	/// Merges every enabled MeshFilter under _mesh into one new "Combined mesh" child of _parent
	/// per shared material. Vertices are expressed in _mesh's local space, and _parent sits at the
	/// same world position, so the result lands where the originals were.
	/// </summary>
	public void CombineMesh (GameObject _mesh, GameObject _parent){
		bool isstatic = false;
		Component[] filters = _mesh.GetComponentsInChildren(typeof(MeshFilter));
		Matrix4x4 myTransform = _mesh.transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();
		for (int i=0;i<filters.Length;i++){
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer  = filters[i].GetComponent<Renderer>();
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null){
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++){
					// Material m maps to submesh m; extra materials reuse the last submesh. For
					// example, 3 materials on 2 submeshes put m = 2 on submesh 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					ArrayList combineInstances = (ArrayList)materialToMesh[materials[m]];
					if(combineInstances != null){combineInstances.Add(instance);}
					else{
						combineInstances = new ArrayList ();
						combineInstances.Add( instance );
						materialToMesh.Add( materials[m], combineInstances );
					}
				}
				// Hides the source renderer so it does not draw on top of the combined copy.
				curRenderer.enabled = false;
			}
		}
		foreach(DictionaryEntry item in materialToMesh){
			ArrayList combines = (ArrayList)item.Value;
			MeshCombineUtility.MeshInstance[] combinesArray = (MeshCombineUtility.MeshInstance[])combines.ToArray( typeof( MeshCombineUtility.MeshInstance ) );
			GameObject go = new GameObject("Combined mesh");
			go.transform.parent = _parent.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localPosition = Vector3.zero;
			go.AddComponent(typeof(MeshFilter));
			go.AddComponent<MeshRenderer>();
			Renderer curRenderer = go.GetComponent<Renderer>();
			curRenderer.material = (Material)item.Key;
			MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
			filter.mesh = MeshCombineUtility.Combine(combinesArray, isstatic);
		}
	}
	/// <summary>
	/// Moves every tree in TreeChild into OtherTrees, adding a MeshCollider to each one's
	/// "collider" child and hiding its MeshRenderer. That child must carry a MeshRenderer.
	/// </summary>
	public void AddToOtherTree (){
		TreeCreatorObject tc_ob = (TreeCreatorObject)GetComponent(typeof(TreeCreatorObject));
		AddObjectTemp(tree_child_ob);
		for(int i=0; i<object_temp.Count;i++){
			if(object_temp[i]){
				object_temp[i].transform.parent = other_trees_ob;
				Transform col = null;
				if(object_temp[i].Find("collider")){col = object_temp[i].Find("collider").transform;}
				if(col){
					MeshCollider coll = (MeshCollider)col.gameObject.AddComponent(typeof(MeshCollider));
					((MeshRenderer)col.GetComponent(typeof(MeshRenderer))).enabled = false;
					if(tc_ob.ph_material){coll.material = tc_ob.ph_material;}
				}
			}
		}
	}
	/// <summary>
	/// Respawns the recorded transforms, but the species is drawn again at random from tree_type,
	/// because only transforms were saved. Code 0 goes to TreeChild, code 1 to OtherTrees with
	/// colliders, and any other code stays unparented.
	/// </summary>
	public void CreateSavedTrees (){
		TreeCreatorObject tc_ob = (TreeCreatorObject)GetComponent(typeof(TreeCreatorObject));
		for(int i=0; i<save_tree.Count;i++){
			int index = tree_type[UnityEngine.Random.Range(0, tree_type.Count)];
			Transform tr = UnityEngine.Object.Instantiate(tc_ob.tree[index].tree[UnityEngine.Random.Range(0, tc_ob.tree[index].tree.Count)]);
			tr.position = save_tree[i]._position;
			tr.eulerAngles = save_tree[i].rotation;
			tr.transform.localScale = save_tree[i].scale;
			if(save_tree[i].parent == 0){tr.transform.parent = tree_child_ob;}
			else if(save_tree[i].parent == 1){
				tr.transform.parent = other_trees_ob;
				Transform col = tr.Find("collider");
				if(col){
					MeshCollider coll = (MeshCollider)col.gameObject.AddComponent(typeof(MeshCollider));
					((MeshRenderer)col.GetComponent(typeof(MeshRenderer))).enabled = false;
					if(tc_ob.ph_material){coll.material = tc_ob.ph_material;}
				}
			}
		}
	}
	/// <summary>
	/// With _delete false, records are appended, so saving twice lists each tree twice. Position
	/// and rotation are stored in world space, scale in local space.
	/// </summary>
	public void SaveTrees (bool _delete){
		if(_delete){DeleteSavedTrees();}
		for(int i=0; i<tree_child_ob.childCount; i++){
			ClassSaveTree st = new ClassSaveTree();
			st._position = tree_child_ob.GetChild(i).position;
			st.rotation = tree_child_ob.GetChild(i).eulerAngles;
			st.scale = tree_child_ob.GetChild(i).localScale;
			st.parent = 0;
			save_tree.Add(st);
		}
		for(int i=0; i<other_trees_ob.childCount; i++){
			ClassSaveTree st = new ClassSaveTree();
			st._position = other_trees_ob.GetChild(i).position;
			st.rotation = other_trees_ob.GetChild(i).eulerAngles;
			st.scale = other_trees_ob.GetChild(i).localScale;
			st.parent = 1;
			save_tree.Add(st);
		}
	}
	public void AddTreeTemp (){
		tree_temp.Clear();
		for(int i=0; i<tree_child_ob.childCount; i++){tree_temp.Add(tree_child_ob.GetChild(i).transform);}
	}
	public void AddObjectTemp (Transform _parent){
		object_temp.Clear();
		for(int i=0; i<_parent.childCount; i++){object_temp.Add(_parent.GetChild(i).transform);}
	}
	public void DeleteSavedTrees (){save_tree.Clear();}
	public void DeleteOtherTree (){
		AddObjectTemp(other_trees_ob);
		for(int i=0; i<object_temp.Count; i++){
			if(object_temp[i]){UnityEngine.Object.DestroyImmediate(object_temp[i].gameObject);}
		}
	}
	public void DeleteAllTree (){
		AddTreeTemp();
		for(int i=0; i<tree_temp.Count; i++){
			if(tree_temp[i]){UnityEngine.Object.DestroyImmediate(tree_temp[i].gameObject);}
		}
	}
	/// <summary>
	/// Destroys trees within brush_size of the brush horizontally. Destroyed entries stay in the
	/// snapshot but test false afterwards, so they are skipped.
	/// </summary>
	public void DeleteTree (){
		float distance;
		AddTreeTemp();
		for(int i=0; i<tree_temp.Count; i++){
			if(tree_temp[i]){
				distance = Vector3.Distance(new Vector3(tree_temp[i].position.x, 0, tree_temp[i].position.z), new Vector3(brush.position.x, 0, brush.position.z));
				if(!(distance >= brush_size)){
					UnityEngine.Object.DestroyImmediate(tree_temp[i].gameObject);
					i=0;
				}
			}
		}
	}
	public void DeleteLODGroup (){
		AddObjectTemp(lod_group_ob);
		for(int i=0; i<object_temp.Count;i++){
			if(object_temp[i]){UnityEngine.Object.DestroyImmediate(object_temp[i].gameObject);}
		}
	}
	public void DeleteComMesh (){
		AddObjectTemp(combine_mesh_ob);
		for(int i=0; i<object_temp.Count;i++){
			if(object_temp[i]){UnityEngine.Object.DestroyImmediate(object_temp[i].gameObject);}
		}
	}
	/// <summary>
	/// Flips the mouse y, since GUI y runs down while screen y runs up, and shifts it by 25 pixels.
	/// Returns the zero vector when there is no current camera or the ray hits nothing.
	/// </summary>
	public Vector3 TerrainPosition (){
		Event e = Event.current;
		Vector3 result = new Vector3();
		Camera cam = new Camera();
		if(Camera.current != null){
			cam = Camera.current;
			RaycastHit hit = new RaycastHit();
			Ray ray = cam.ScreenPointToRay(new Vector2(e.mousePosition.x, Screen.height - (e.mousePosition.y + 25)));
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)){result = hit.point;}
		}
		return result;
	}
	/// <summary>
	/// Returns the point at distance _width and angle _rot degrees around _pos in the XZ plane.
	/// With _rot = 90 and _width = 10 it is (x, y, z − 10).
	/// </summary>
	public Vector3 RotPos (Vector3 _pos, float _rot, float _width){
		return new Vector3{z = (float)(_pos.z + _width * Math.Sin(-_rot * Mathf.Deg2Rad)), x = (float)(_pos.x + _width * Math.Cos(-_rot * Mathf.Deg2Rad)), y = _pos.y};
	}
	/// <summary>
	/// Folds each angle into −180…180 for inputs within ±540; 270 becomes −90, and 90 when _abs is
	/// set.
	/// </summary>
	public Vector3 Angle180 (Vector3 _rot, bool _abs){
		Vector3 rot = _rot;
		if(!(rot.x <= 180)){rot.x = rot.x - 360;}
		if(!(rot.y <= 180)){rot.y = rot.y - 360;}
		if(!(rot.z <= 180)){rot.z = rot.z - 360;}
		if(!(rot.x >= -180)){rot.x = rot.x + 360;}
		if(!(rot.y >= -180)){rot.y = rot.y + 360;}
		if(!(rot.z >= -180)){rot.z = rot.z + 360;}
		if(_abs){
			rot.x = Math.Abs(rot.x);
			rot.y = Math.Abs(rot.y);
			rot.z = Math.Abs(rot.z);
		}
		return rot;
	}
	/// <summary>
	/// True when _pos1 lies outside or on the edge of the XZ rectangle of half-sizes _area_x and
	/// _area_z around _pos2. With _area_x = 5, x = 5 counts as outside.
	/// </summary>
	public bool HitArea (Vector3 _pos1, Vector3 _pos2, float _area_x, float _area_z){return !(!(_pos1.x <= _pos2.x - _area_x) && !(_pos1.x >= _pos2.x + _area_x) && !(_pos1.z <= _pos2.z - _area_z) && !(_pos1.z >= _pos2.z + _area_z));}
}
[Serializable]
public class ClassTreeType{
	public bool create;
	public List<Transform> tree;
	public ClassTreeType (){tree = new List<Transform>();}
}
[Serializable]
public class TreeCreatorObject : MonoBehaviour{
	public ClassTreeType[] tree;
	public PhysicMaterial ph_material;
}
[Serializable]
public class ClassSkyBox{
	public int _index;
	public Texture2D tex_front;
	public Texture2D tex_back;
	public Texture2D tex_left;
	public Texture2D tex_right;
	public Texture2D tex_up;
	public Texture2D tex_down;
}

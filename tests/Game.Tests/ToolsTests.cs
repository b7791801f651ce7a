/*
 * Loads the tools scene and checks its developer components: RefsFinder's reference search,
 * FrozenMeshTools2's grid building, copying, normal blending, colour transfer and subdivision,
 * FrozenGeneralTools' picture resize, MemoryProfiler's on-screen buttons, and CollReplacer with
 * EditorOps on mesh colliders. Each test starts a fresh session through Tools, so meshes and
 * colours changed by one test do not carry into the next, and each ends by requiring zero errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The developer tools in the tools scene (scene 4).
public class ToolsTests
{
	/// <summary>
	/// Two frames after loading give the scene's components their first Update, where RefsFinder
	/// runs its query.
	/// </summary>
	static PlayerSession Tools() { return new PlayerSession().Run("scene 4\nframes 2"); }

	/// <summary>
	/// Each referencer becomes "name: props" and the list is sorted, so the order of discovery does
	/// not matter.
	/// </summary>
	static string[] Found(RefsFinder refs) { return refs.referencers.Select(r => r.name + ": " + string.Join(", ", r.props)).OrderBy(s => s).ToArray(); }

	[Fact]
	public void RefsFinderFindsWhoRefersToAnObjectAndToAType()
	{
		PlayerSession p = Tools();
		RefsFinder refs = p.Find<RefsFinder>();
		// the scene's query, run at its first Update: the MonoBehaviours holding the smoke material
		Assert.Equal(new[] { "RefsFinder: obj.RefsFinder (UnityEngine.Object)", "SmokeResetter: smoke_mat.SmokeResetter (UnityEngine.Material)" }, Found(refs));
		// the StringLeaks that hold any mesh
		StringLeak leak = p.Find<StringLeak>();
		// These settings are only read when findRefs is set, which is why it comes last and a
		// frame is run after; with findRefsToTypeInsteadOfObject on, obj stands for its type, so
		// any Mesh field matches, here the Mesh[] array.
		refs.referenceTypeObj = leak;
		refs.useBaseTargetType = false;
		refs.obj = leak.meshes[0];
		refs.findRefsToTypeInsteadOfObject = true;
		refs.findRefs = true;
		p.Run("frames 1");
		Assert.Equal(new[] { "StringLeak: meshes.StringLeak (UnityEngine.Mesh[])" }, Found(refs));
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void MeshToolsMakeAGridCopyBlendAndSubdivide()
	{
		PlayerSession p = Tools();
		// A 3×3 grid over 2×2 gives 9 vertices and 4 cells × 2 triangles × 3 indices = 24; vertex
		// 8 is the far corner with uv (1,1), vertex 4 the centre.
		Mesh grid = FrozenMeshTools2.CreateSimpleMesh(new Vector2(3, 3), new Vector3(2, 0, 2), true);
		Assert.Equal(9, grid.vertexCount);
		Assert.Equal(24, grid.triangles.Length);
		Assert.Equal(new Vector3(2, 0, 2), grid.vertices[8]);
		Assert.Equal(new Vector2(1, 1), grid.uv[8]);
		Assert.Equal(Vector3.up, grid.normals[4]);
		// two tiles side by side: the second's left column is the first's right column
		MeshFilter tile1 = GameObject.Find("Tile1").GetComponent<MeshFilter>(), tile2 = GameObject.Find("Tile2").GetComponent<MeshFilter>();
		tile1.sharedMesh = grid;
		tile2.sharedMesh = FrozenMeshTools2.CopyMesh(grid);
		tile2.sharedMesh.normals = Enumerable.Repeat(Vector3.forward, 9).ToArray();
		// Vertices that coincide within 0.01 get the average of both normals, up and forward
		// giving (0, 0.5, 0.5) without renormalizing; tile1's index 2 on its right column meets
		// tile2's index 6 on its left, while index 1 on each lies off the seam and keeps its
		// normal.
		FrozenMeshTools2.BlendNormals(tile1.gameObject, tile2.gameObject, NormalsBlendingMode2.Avg, 0.01f, MeshEffectType.Shared);
		Vector3 avg = new Vector3(0, 0.5f, 0.5f);
		Assert.Equal(new[] { avg, Vector3.up, avg }, new[] { tile1.sharedMesh.normals[2], tile1.sharedMesh.normals[1], tile2.sharedMesh.normals[6] });
		Assert.Equal(Vector3.forward, tile2.sharedMesh.normals[1]);
		tile1.sharedMesh.colors = Enumerable.Repeat(Color.red, 9).ToArray();
		tile2.sharedMesh.colors = Enumerable.Repeat(Color.white, 9).ToArray();
		// Mesh1 copies tile1's colour onto tile2's seam vertices only: index 3 on the seam turns
		// red, centre index 4 stays white.
		FrozenMeshTools2.TransferVColor(tile1.gameObject, tile2.gameObject, NormalsBlendingMode2.Mesh1, 0.01f, MeshEffectType.Shared);
		Assert.Equal(new[] { Color.red, Color.white }, new[] { tile2.sharedMesh.colors[3], tile2.sharedMesh.colors[4] });
		// each triangle into four: three new corners each
		Mesh sub = FrozenMeshTools2.Subdivide(FrozenMeshTools2.CopyMesh(grid), false);
		Assert.Equal(9 + 8 * 3, sub.vertexCount);
		Assert.Equal(8 * 4 * 3, sub.triangles.Length);
		Assert.Equal(new Vector3(0, 0, 0.5f), sub.vertices[9]);
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void MeshToolsMakeAnOblongGridAndKeepVertexColors()
	{
		PlayerSession p = Tools();
		// 3 vertices along x, 2 along z
		Mesh grid = FrozenMeshTools2.CreateSimpleMesh(new Vector2(3, 2), new Vector3(2, 0, 1), false);
		Assert.Equal(new[] { new Vector3(2, 0, 0), new Vector3(0, 0, 1), new Vector3(2, 0, 1) }, new[] { grid.vertices[2], grid.vertices[3], grid.vertices[5] });
		// Two cells of two triangles give 12 indices.
		Assert.Equal(12, grid.triangles.Length);
		// red and blue corners: the new vertices take their blends
		Color[] corners = { Color.red, Color.blue, Color.blue, Color.red, Color.red, Color.blue };
		Mesh edges = FrozenMeshTools2.CopyMesh(grid);
		edges.colors = corners;
		edges = FrozenMeshTools2.Subdivide(edges, false);
		// With false, each new vertex is an edge midpoint and takes the mean of its two ends:
		// vertex 6 lies between two red corners, vertex 7 between a red and a blue one.
		Assert.Equal(new[] { Color.red, (Color.red + Color.blue) / 2 }, new[] { edges.colors[6], edges.colors[7] });
		grid.colors = corners;
		// With true, a vertex at a triangle's centre takes the mean of its three corners, here two
		// red and one blue.
		Mesh centers = FrozenMeshTools2.Subdivide(grid, true);
		Assert.Equal(centers.vertexCount, centers.colors.Length);
		Assert.Equal((Color.red + Color.red + Color.blue) / 3, centers.colors[6]);
		// a tile without vertex colors takes the red edge of its neighbour
		MeshFilter tile1 = GameObject.Find("Tile1").GetComponent<MeshFilter>(), tile2 = GameObject.Find("Tile2").GetComponent<MeshFilter>();
		tile1.sharedMesh = FrozenMeshTools2.CreateSimpleMesh(new Vector2(3, 3), new Vector3(2, 0, 2), false);
		tile2.sharedMesh = FrozenMeshTools2.CopyMesh(tile1.sharedMesh);
		tile1.sharedMesh.colors = Enumerable.Repeat(Color.red, 9).ToArray();
		// tile2 had no colours; its seam vertex 0 turns red and the rest come out white.
		FrozenMeshTools2.TransferVColor(tile1.gameObject, tile2.gameObject, NormalsBlendingMode2.Mesh1, 0.01f, MeshEffectType.Shared);
		Assert.Equal(new[] { Color.red, Color.white }, new[] { tile2.sharedMesh.colors[0], tile2.sharedMesh.colors[1] });
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void GeneralToolsResizeThePictureProportionally()
	{
		PlayerSession p = Tools();
		Texture2D picture = (Texture2D)GameObject.Find("GeneralTools").renderer.sharedMaterial.mainTexture;
		// black on the left half, white on the right
		Color[] pixels = new Color[picture.width * picture.height];
		// The column, i modulo the width, picks black for the left half.
		for (int i = 0; i < pixels.Length; i++) pixels[i] = i % picture.width < picture.width / 2 ? Color.black : Color.white;
		picture.SetPixels(pixels);
		// The width becomes 8 and the height keeps the 2:1 ratio, giving 8×4; in row 3 the pixel
		// at the black-white boundary blends to 0.5.
		Texture2D small = FrozenGeneralTools.ResizePictureProportionally(picture, 8);
		Assert.Equal(new[] { 8, 4 }, new[] { small.width, small.height });
		Assert.Equal(new[] { 0, 0, 0, 0, 0.5f, 1, 1, 1 }, small.GetPixels(0, 3, 8, 1).Select(c => c.r).ToArray());
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void MemoryProfilerListsTheTexturesAndMeshesAndFindsWhoUsesATexture()
	{
		PlayerSession p = Tools();
		// guiclick presses an on-screen button by its label, and Out("gui") gathers what the
		// profiler prints.
		p.Run("guiclick Get All Texture info\nguiclick Print infos #2");
		// 512 × 256 pixels × 4 bytes for RGBA32 is 524288 bytes, 0.5 MB.
		Assert.Contains("name = tools_picture  txt size = 512,256\n txt format = RGBA32 Text mem : 0.5", p.Out("gui"));
		p.Run("guiclick Get All MESH info\nguiclick Print infos #3");
		string gui = p.Out("gui");
		Assert.Contains("name = Tile1_mesh  memory = 0.00012207031", gui);
		// Printing the meshes replaces the texture list rather than adding to it.
		Assert.DoesNotContain("tools_picture  txt size", gui);
		// guitype fills the text field that the Associated Objects button reads the texture name
		// from.
		p.Run("guitype tools_picture\nguiclick Print Associated Objects");
		Assert.True(p.Logged("GameObjects who use texture tools_picture are:"));
		Assert.Contains("GeneralTools", p.Log);
		// who refers to the smoke material (the texture list's button); the string count
		MemoryProfiler profiler = p.Find<MemoryProfiler>();
		// Seeding findReferencesResults gives the search its target; the profiler itself then
		// holds the material through that array, so it is among the three results.
		profiler.findReferencesResults = new Object[] { p.Find<SmokeResetter>().smoke_mat };
		p.Run("guiclick Print infos #2\nguiclick MEga findRef\nguiclick Get String count");
		Assert.Equal(new[] { "MemoryProfiler", "RefsFinder", "SmokeResetter" }, profiler.megaRefResults.Select(o => o.name).OrderBy(s => s).ToArray());
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void CollReplacerAndEditorOpsHandleTheMeshColliders()
	{
		PlayerSession p = Tools();
		MeshCollider rock = GameObject.Find("Rock_C").GetComponent<MeshCollider>();
		// The collider takes the _Coll mesh while the MeshFilter keeps the render mesh.
		p.Run("send CollReplacer ReplaceColliders");
		Assert.Equal(new[] { "Rock_C_Coll", "Rock_C" }, new[] { rock.sharedMesh.name, rock.GetComponent<MeshFilter>().sharedMesh.name });
		// false disables only the MeshCollider component, leaving its GameObject active; true
		// enables it again.
		EditorOps.HandleMeshAllColliders(false);
		Assert.True(rock.gameObject.activeSelf);
		Assert.False(rock.enabled);
		EditorOps.HandleMeshAllColliders(true);
		Assert.True(rock.enabled);
		Assert.Equal(0, p.Errors);
	}
}

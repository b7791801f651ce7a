/*
 * Builds and edits Unity meshes through static helpers on a MonoBehaviour that holds no state of
 * its own. CreateSimpleMesh lays out a flat row-major grid. Subdivide splits every triangle and
 * writes the enlarged arrays back into the passed mesh through Applymesh. The other methods pair
 * up vertices of two GameObjects' meshes, either by world-space distance or, for grids, by border
 * index arithmetic. They then copy or average normals or vertex colors across those pairs. Mesh
 * arrays are read as copies, changed, and assigned back, so each edit ends in a property
 * assignment.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Linq;

/// <summary>
/// All members are static and the class keeps no fields, so callers use it without an instance.
/// </summary>
[System.Serializable]
public class FrozenMeshTools2 : MonoBehaviour {
	/// <summary>
	/// Builds a flat grid of dt_size.x by dt_size.y vertices spanning size.x along X and size.z
	/// along Z, stored row by row at index i * dt_size.x + j. Both dt_size components must be at
	/// least 2, since the spacing divides by dt_size - 1. Example: dt_size (3,2) and size (4,1,2)
	/// give step (2,1,2), 6 vertices and 12 triangle indices, with vertex 5 (j 2, i 1) at (4,0,2)
	/// and UV (1,1).
	/// </summary>
	public static Mesh CreateSimpleMesh( Vector2 dt_size,Vector3 size,bool tangents) {
		Debug.Log("FrozenMeshTools2   CreateSimpleMesh   dt_size = "+ dt_size+" size  "+ size);
		int i = 0;
		int j = 0;
		Vector3 p1;
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[(int)(dt_size.x * dt_size.y)];
		Vector2[] uvs = new Vector2[vertices.Length];
		Vector4[] tangents_ = new Vector4[(int)(dt_size.x * dt_size.y)];
		// UV step per column and row, so the last column and row reach exactly 1.
		Vector2 divRes = new Vector2((1f / (dt_size.x - 1)), (1f / (dt_size.y - 1)));
		// The middle component is size.y unchanged, but it only ever multiplies a zero Y, so every
		// vertex lies at height 0.
		Vector3 divSizeFull = new Vector3((size.x / (dt_size.x - 1)), (size.y),(size.z / (dt_size.y - 1)));
		// Two triangles of three indices per grid cell.
		int[] trigs = new int[(int)((dt_size.x - 1) * (dt_size.y - 1) * 6)];
		Vector3 v1;
		Vector3 v3;
		i = 0;
		while(i < dt_size.y) {
			j = 0;
			while(j < dt_size.x) {
				Vector3 v2 = new Vector3(j, 0,i);
				vertices[(int)((i * dt_size.x) + j)] = Vector3.Scale(divSizeFull, v2);
				uvs[(int)((i * dt_size.x) + j)] = Vector2.Scale(new Vector2(j, i), divRes);
				if(tangents) {
					// The tangent is the direction from the left to the right neighbour, clamped
					// to the vertex itself at the row ends. Within one row that difference always
					// points along +X, so with size.x above 0 every tangent comes out (1,0,0) with
					// w -1.
					if(j > 0) v1 = new Vector3((j - 1),0,i);
					else v1 = new Vector3(j,0,i);
					if(j < dt_size.x - 1) v3 = new Vector3((j + 1), 0,i);
					else v3 = new Vector3(j,0,i);
					p1 = Vector3.Scale(divSizeFull, v3 - v1).normalized;
					tangents_[(int)((i * dt_size.x) + j)] = new Vector4(p1.x, p1.y, p1.z, -1f);
				}
				++j;
			}
			++i;
		}
		
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		int vid = 0;
		
		i = 0;
		
		while(i < dt_size.y - 1) {
			j = 0;
			while(j < dt_size.x - 1) {
				// Cell (i,j) becomes triangles (i,j)-(i+1,j)-(i,j+1) and
				// (i+1,j)-(i+1,j+1)-(i,j+1). For dt_size (3,2) the first cell gives indices 0,3,1
				// and 3,4,1.
				trigs[vid++] = (int)((i * dt_size.x) + j);
				trigs[vid++] = (int)(((i + 1) * dt_size.x) + j);
				trigs[vid++] = (int)((i * dt_size.x) + j + 1);
				trigs[vid++] = (int)(((i + 1) * dt_size.x) + j);
				trigs[vid++] = (int)(((i + 1) * dt_size.x) + j + 1);
				trigs[vid++] = (int)((i * dt_size.x) + j + 1);
				++j;
			}
			++i;
		}
		mesh.triangles = trigs;
		// Normals are derived from the triangles, so this has to follow the triangle assignment;
		// tangents are applied afterwards only when requested.
		mesh.RecalculateNormals();
		if(tangents) mesh.tangents = tangents_;
		return mesh;
	}
		
	/// <summary>
	/// Splits every triangle of the given mesh and writes the result back into that same mesh
	/// object through Applymesh. Vertices, normals and UVs are indexed by the triangle entries, so
	/// all three arrays must match the vertex count. New vertices are appended per triangle and not
	/// shared with neighbours. Returns null and leaves the mesh as it was when the result would
	/// exceed 65000 vertices.
	/// </summary>
	public static Mesh Subdivide( Mesh mesh,bool center) {
		
		Mesh mesh2 = CopyMesh(mesh);
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		Vector2[] uvs = mesh.uv;
		Vector3[] normals = mesh.normals;
		Color[] colors = mesh.colors;
		Debug.Log("enter subdividing: "+vertices.Length);
		// The growable arrays start as copies of the originals, so new vertices land after all
		// existing ones and existing triangle slots can be overwritten in place.
		Array verticesA = new Array(vertices);
		Array trigsA = new Array(triangles);
		Array uvsA = new Array(uvs);
		Array normalsA = new Array(normals);
		Array colorsA = new Array(colors);
		if(!center) {
			int i = 2;
			// Walks the original triangle list three indices at a time, with i on the third index
			// of the current triangle. Entries pushed to trigsA during the loop lie past
			// triangles.Length, so they are never revisited.
			while(i < triangles.Length) {
				int ai = triangles[i - 2];
				int bi = triangles[i - 1];
				int ci = triangles[i];
				int id0 = i - 2;
				int id1 = i - 1;
				int id2 = i;
				Vector3 va = vertices[ai];
				Vector3 vb = vertices[bi];
				Vector3 vc = vertices[ci];
				Vector3 na = normals[ai];
				Vector3 nb = normals[bi];
				Vector3 nc = normals[ci];
				Vector2 uva = uvs[ai];
				Vector2 uvb = uvs[bi];
				Vector2 uvc = uvs[ci];
			
				Vector3 middleVertexA = (va + vb)  / 2.0f;
				Vector3 middleVertexB = (vb + vc)  / 2.0f;
				Vector3 middleVertexC = (va + vc)  / 2.0f;
				
				Vector3 middleNormalA = ((na + nb)  / 2.0f).normalized;
				Vector3 middleNormalB = ((nb + nc)  / 2.0f).normalized;
				Vector3 middleNormalC = ((na + nc)  / 2.0f).normalized;
			
			
				Vector2 middleUVA = (uva + uvb)  / 2.0f;
				Vector2 middleUVB = (uvb + uvc)  / 2.0f;
				Vector2 middleUVC = (uva + uvc)  / 2.0f;
				
				// Colors are extended only when the mesh has them, so colorsA stays either
				// untouched or aligned one to one with verticesA.
				if(colors != null && colors.Length > 0) {
					Color ca = colors[ai];
					Color cb = colors[bi];
					Color cc = colors[ci];
					colorsA.push((ca + cb) / 2.0f);
					colorsA.push((cb + cc) / 2.0f);
					colorsA.push((ca + cc) / 2.0f);
				}
			
				// Indices of the three midpoints AB, BC and AC, in push order.
				int newIdA = verticesA.length;
				int newIdB = verticesA.length + 1;
				int newIdC = verticesA.length + 2;
				
				verticesA.push(middleVertexA);
				verticesA.push(middleVertexB);
				verticesA.push(middleVertexC);
				normalsA.push(middleNormalA);
				normalsA.push(middleNormalB);
				normalsA.push(middleNormalC);
				uvsA.push(middleUVA);
				uvsA.push(middleUVB);
				uvsA.push(middleUVC);
				// The original slot becomes the corner triangle at a, and three more are appended:
				// the middle AB-BC-AC, the corner at b and the corner at c, all keeping the
				// winding of a-b-c. One triangle of 3 vertices and 3 indices grows to 6 vertices
				// and 12 indices.
				trigsA[id0] = ai;
				trigsA[id1] = newIdA;
				trigsA[id2] = newIdC;
				trigsA.push(newIdA);
				trigsA.push(newIdB);
				trigsA.push(newIdC);
				trigsA.push(newIdA);
				trigsA.push(bi);
				trigsA.push(newIdB);
				trigsA.push(newIdC);
				trigsA.push(newIdB);
				trigsA.push(ci);
				i += 3;
			}
		} else {
			int j = 2;
			while(j < triangles.Length) {
				int ai2 = triangles[j - 2];
				int bi2 = triangles[j - 1];
				int ci2 = triangles[j];
				int id0_2 = j - 2;
				int id1_2 = j - 1;
				int id2_2 = j;
				Vector3 va2 = vertices[ai2];
				Vector3 vb2 = vertices[bi2];
				Vector3 vc2 = vertices[ci2];
				Vector3 na2 = normals[ai2];
				Vector3 nb2 = normals[bi2];
				Vector3 nc2 = normals[ci2];
				Vector2 uva2 = uvs[ai2];
				Vector2 uvb2 = uvs[bi2];
				Vector2 uvc2 = uvs[ci2];
			
				// Centroid of the triangle; its normal is the renormalized mean of the corner
				// normals.
				Vector3 middleVertex = (va2 + vb2 + vc2)  / 3.0f;
				Vector3 middleNormal = ((na2 + nb2 + nc2) / 3.0f).normalized;
				Vector2 middleUV = (uva2 + uvb2 + uvc2)  / 3.0f;
				int centerId = verticesA.length;
				verticesA.push(middleVertex);
				normalsA.push(middleNormal);
				uvsA.push(middleUV);
				if(colors != null && colors.Length > 0) colorsA.push((colors[ai2] + colors[bi2] + colors[ci2]) / 3.0f);
				// The original slot becomes a-b-center, and center-b-c and a-center-c are
				// appended, fanning three triangles around the centroid with the original winding.
				// One triangle grows to 4 vertices and 9 indices.
				trigsA[id0_2] = ai2;
				trigsA[id1_2] = bi2;
				trigsA[id2_2] = centerId;
				trigsA.push(centerId);
				trigsA.push(bi2);
				trigsA.push(ci2);
				trigsA.push(ai2);
				trigsA.push(centerId);
				trigsA.push(ci2);
				j += 3;
			}
		}
		// Converts the growable arrays back to typed arrays for assignment to the mesh.
		vertices = verticesA.ToBuiltin(typeof(Vector3)) as Vector3[];
		normals = normalsA.ToBuiltin(typeof(Vector3)) as Vector3[];
		uvs = uvsA.ToBuiltin(typeof(Vector2)) as Vector2[];
		triangles = trigsA.ToBuiltin(typeof(int)) as int[];
		// Colors are rebuilt only when the source had them; otherwise the original empty array is
		// passed on and Applymesh skips it.
		if(colors != null && colors.Length > 0) colors = colorsA.ToBuiltin(typeof(Color)) as Color[];
		mesh = Applymesh(mesh,vertices,uvs,normals,triangles,colors);
		return mesh;
	}
	
	/// <summary>
	/// Replaces the contents of mesh with the given arrays and returns the same object. The vertex
	/// limit is checked before Clear, so on a null return the mesh keeps its old data. Colors are
	/// set only when non-empty; with an empty array the mesh is left without colors after Clear.
	/// </summary>
	public static Mesh Applymesh( Mesh mesh,Vector3[] verts,Vector2[] uvs,Vector3[] norms,int[] trigs,Color[] colors) {
		print(verts.Length);
		if(verts.Length > 65000) {
			Debug.Log("Exiting... Too many vertices");
			return null;
		}
		mesh.Clear();
		mesh.vertices = verts;
		mesh.uv = uvs;
		
		if(mesh.uv2 != null) mesh.uv2 = uvs;
		mesh.normals = norms;
		// Triangles are assigned after vertices, since their indices must refer to vertices
		// already present.
		mesh.triangles = trigs;
		if(colors != null && colors.Length > 0) mesh.colors = colors;
		// Bounds are recomputed to enclose the new vertex positions.
		mesh.RecalculateBounds();
		return mesh;
	}
   
   /// <summary>
   /// Makes a new mesh holding the vertex positions, normals, first UV set and triangles of
   /// fromMesh; colors, tangents and other channels are not carried over.
   /// </summary>
   public static Mesh CopyMesh( Mesh fromMesh) {
		Mesh mesh = new Mesh();
		mesh.Clear();
		mesh.vertices = fromMesh.vertices;
		mesh.normals = fromMesh.normals;
		mesh.uv = fromMesh.uv;
		// Triangles come last so their indices are checked against the vertices already copied.
		mesh.triangles = fromMesh.triangles;
		
		return mesh;
   }
	
	
	/// <summary>
	/// Finds vertex pairs of the two objects' shared meshes that lie closer than threshold in world
	/// space, then copies normals across the pairs. Mesh1 writes mesh 1 normals onto mesh 2
	/// vertices, and Mesh2 does the reverse. The shared meshes are changed in place and returned as
	/// a pair. Every pair is compared, so cost grows with the product of the two vertex counts.
	/// </summary>
	public static Mesh[] BlendNormalReturn(GameObject obj1,GameObject obj2,NormalsBlendingMode2 mode,float threshold) {
		Mesh[] res = new Mesh[2];
		res[0] = (obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		res[1] = (obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		Vector3[] vertices = res[0].vertices;
		Vector3[] vertices2 = res[1].vertices;
		Matrix4x4 mat = obj1.transform.localToWorldMatrix;
		Matrix4x4 mat2 = obj2.transform.localToWorldMatrix;
		Array sharedV1 = new Array();
		Array sharedV2 = new Array();
		int i = 0;int j;
		while(i < vertices.Length) {
			j = 0;
			while(j < vertices2.Length) {
				// Both points are moved to world space before comparing. The test is strict here,
				// while the other matchers accept a distance equal to threshold. One vertex may
				// pair with several on the other mesh.
				if(Vector3.Distance(mat.MultiplyPoint3x4(vertices[i]),mat2.MultiplyPoint3x4(vertices2[j])) < threshold) {
					sharedV1.Add(i);
					sharedV2.Add(j);
				}
				++j;
			}
			++i;
		}
		switch(mode) {
		case NormalsBlendingMode2.Mesh1:
			Vector3[] targetNormals2 = res[1].normals;
			i = 0;
			while(i < sharedV2.length) {
				int tmp_id1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
				int tmp_id2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i]);
				// When several mesh 1 vertices match the same target, the one with the highest
				// index is written last and wins.
				targetNormals2[tmp_id2] = res[0].normals[tmp_id1];
				++i;
			}
			res[1].normals = targetNormals2;
			break;
		case NormalsBlendingMode2.Mesh2:
			Vector3[] targetNormals1 = res[0].normals;
			i = 0;
			while(i < sharedV2.length) {
				targetNormals1[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i])] = res[1].normals[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i])];
				++i;
			}
			res[0].normals = targetNormals1;
			break;
		case NormalsBlendingMode2.Multiply:
			break;
		}
		return res;
	}
	
	/// <summary>
	/// Copies normals across the touching edge of two equal row-major grids by index arithmetic
	/// alone, with no distance test. side names the edge of obj1 that meets obj2. Example with
	/// meshSize (3,2): Right pairs obj1 indices 2 and 5 with obj2 indices 0 and 3, and Bottom pairs
	/// 3,4,5 with 0,1,2. Only obj2's shared mesh is changed.
	/// </summary>
	public static void BlendNormalsFastGridded(GameObject obj1,GameObject obj2,CustomSide side,Vector2 meshSize) {	//	meshSize = vertices count in each direction	
		Mesh mesh = (obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		Mesh mesh2 = (obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		Vector3[] vertices = mesh.vertices;
		Vector3[] vertices2 = mesh2.vertices;
		Vector3[] normals = mesh.normals;
		Vector3[] resultNormals = mesh2.normals;
		Debug.Log("mesh1Normals ="+normals.Length+" resultNormals.length = "+resultNormals.Length+"  vertices.length =" +vertices.Length+" meshSize = "+meshSize);	
		Array sharedV1 = new Array();
		Array sharedV2 = new Array();
		int i;
		int tmp_id1;
		int tmp_id2;
		// Right: obj1's last column feeds obj2's first column, one pair per row.
		if(side == CustomSide.Right) {
			i = 0;
			while(i < meshSize.y) {
				tmp_id1 = (int)((meshSize.x - 1) + (meshSize.x * i));
				tmp_id2 = (int)(meshSize.x * i);
				sharedV1.Add(tmp_id1);
				sharedV2.Add(tmp_id2);
				++i;
			}
		} else if(side == CustomSide.Left) {
			// Left mirrors Right: obj1's first column feeds obj2's last column.
			i = 0;
			while(i < meshSize.y) {
				tmp_id1 = (int)(meshSize.x * i);
				tmp_id2 = (int)((meshSize.x - 1) + (meshSize.x * i));
				sharedV1.Add(tmp_id1);
				sharedV2.Add(tmp_id2);
				++i;
			}		
		} else if(side == CustomSide.Bottom) {
			// Bottom: obj1's last row feeds obj2's first row, one pair per column; Top below is
			// the mirror.
			i = 0;
			while(i < meshSize.x) {
				tmp_id1 = (int)(i + (meshSize.x * (meshSize.y - 1)));
				tmp_id2 = i;
				sharedV1.Add(tmp_id1);
				sharedV2.Add(tmp_id2);
				++i;
			}
		} else if(side == CustomSide.Top) {
			i = 0;
			while(i < meshSize.x) {
				tmp_id1 = i;
				tmp_id2 = (int)(i + (meshSize.x * (meshSize.y - 1)));
				sharedV1.Add(tmp_id1);
				sharedV2.Add(tmp_id2);
				++i;
			}		
		}
		// A side value other than the four handled leaves both lists empty, so obj2's normals are
		// reassigned unchanged.
		i = 0;
		while(i < sharedV2.length) {
			int sourceId = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
			int targetId = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i]);
			if(targetId >= resultNormals.Length || sourceId >= normals.Length)
				Debug.Log("Going out of range... tmp_id2 = "+targetId+" tmp_id1 = "+sourceId);
			resultNormals[targetId] = normals[sourceId];
			++i;
		}
		
		(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.normals = resultNormals;
		
		if(side == CustomSide.Left && sharedV2.length > 0) Debug.Log("  obj2.GetComponent(MeshFilter).shared.normals[sharedV2[1]] = "+(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.normals[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[1])]+"\n obj1.GetComponent(MeshFilter).shared.normals[   sharedV1[1] ]  ="+(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.normals[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[1]) ]);		
	}
	
	/// <summary>
	/// Pairs vertices of the two objects whose world-space positions lie within threshold,
	/// inclusive, then copies or averages normals across those pairs. meshHandling picks
	/// MeshFilter.mesh, which gives each object its own instance, or sharedMesh, which changes the
	/// asset for every object using it. The result is written back through the same property.
	/// </summary>
	public static void BlendNormals(GameObject obj1,GameObject obj2,NormalsBlendingMode2 mode,float threshold,MeshEffectType meshHandling) {
		Mesh mesh = null;
		Mesh mesh2 = null;
		if(meshHandling == MeshEffectType.Simple) {
			mesh = (obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
			mesh2 = (obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		} else if(meshHandling == MeshEffectType.Shared) {
			mesh = (obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
			mesh2 = (obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		}
		Vector3[] vertices = mesh.vertices;
		Vector3[] vertices2 = mesh2.vertices;
		Vector3[] normals = null;
		Vector3[] normals2 = null;
		Matrix4x4 mat = obj1.transform.localToWorldMatrix;
		Matrix4x4 mat2 = obj2.transform.localToWorldMatrix;
		Array sharedV1 = new Array();
		Array sharedV2 = new Array();
		int i = 0;int j;
		// Every vertex of obj1 is tested against every vertex of obj2, so 1000 by 1000 vertices
		// means a million distance checks.
		while(i < vertices.Length) {
			j = 0;
			while(j < vertices2.Length) {
				if(Vector3.Distance(mat.MultiplyPoint3x4(vertices[i]),mat2.MultiplyPoint3x4(vertices2[j])) <= threshold) {
					sharedV1.Add(i);
					sharedV2.Add(j);
				}
				++j;
			}
			++i;
		}
		int tmp_id1;
		int tmp_id2;
		Debug.Log("BlendNormals   sharedV1.length = "+sharedV1.length);
		switch(mode) {
		// Mesh1: obj1 is the source and obj2's matched normals are overwritten; if several obj1
		// vertices match one obj2 vertex, the highest obj1 index wins.
		case NormalsBlendingMode2.Mesh1:
			normals = mesh2.normals;
			i = 0;
			while(i < sharedV2.length) {
				tmp_id1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
				tmp_id2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i]);
				normals[tmp_id2] = mesh.normals[tmp_id1];
				Debug.Log("BlendNormals  changing mesh2.normals["+tmp_id2+"]   =mesh1.normals["+tmp_id1+"]");
				++i;
			}
			if(meshHandling == MeshEffectType.Simple)
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.normals = normals;
			else if(meshHandling == MeshEffectType.Shared)
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.normals = normals;
			break;
		// Mesh2: the reverse direction, so obj2's normals overwrite obj1's matched ones.
		case NormalsBlendingMode2.Mesh2:
			normals = mesh.normals;
			i = 0;
			while(i < sharedV2.length) {
				tmp_id1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
				normals[tmp_id1] = mesh2.normals[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i])];
				++i;
			}
			if(meshHandling == MeshEffectType.Simple)
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.normals = normals;
			else if(meshHandling == MeshEffectType.Shared)
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.normals = normals;
			break;
		// Avg: both matched vertices receive the plain mean of their two normals. The means are
		// read from the meshes, which are not reassigned until after the loop, so earlier pairs
		// don't feed into later ones.
		case NormalsBlendingMode2.Avg:
			normals = mesh.normals;
			normals2 = mesh2.normals;
			i = 0;
			while(i < sharedV2.length) {
				tmp_id1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
				tmp_id2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i]);
				Vector3 normal = (((mesh2.normals[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i])]) + (mesh.normals[tmp_id1])) / 2);
				normals[tmp_id1] = normal;
				normals2[tmp_id2] = normal;
				++i;
			}
			if(meshHandling == MeshEffectType.Simple) {
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.normals = normals;
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.normals = normals2;
			} else if(meshHandling == MeshEffectType.Shared) {
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.normals = normals;
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.normals = normals2;
			}
			break;
		case NormalsBlendingMode2.Multiply:
			break;
		}
	}
	
	/// <summary>
	/// Runs the same inclusive world-space matching as BlendNormals but moves vertex colors instead
	/// of normals, with the same source and target meaning for each mode.
	/// </summary>
	public static void TransferVColor(GameObject obj1,GameObject obj2,NormalsBlendingMode2 mode,float threshold,MeshEffectType meshHandling) {
		Mesh mesh = null;
		Mesh mesh2 = null;
		if(meshHandling == MeshEffectType.Simple) {
			mesh = (obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
			mesh2 = (obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		} else if(meshHandling == MeshEffectType.Shared) {
			mesh = (obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
			mesh2 = (obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		}
		Color[] colors = mesh.colors;
		Color[] colors2 = mesh2.colors;
		Vector3[] vertices = mesh.vertices;
		Vector3[] vertices2 = mesh2.vertices;
		if(colors.Length == 0) mesh.colors = Enumerable.Repeat(Color.white, vertices.Length).ToArray();	//	a mesh without vertex colors shows them white
		if(colors2.Length == 0) mesh2.colors = Enumerable.Repeat(Color.white, vertices2.Length).ToArray();
		// Both meshes have been filled with white before their color arrays are read again below,
		// so indexing by any vertex id stays within range.
		Color[] colors3 = null;
		Color[] colors4 = null;
		Matrix4x4 mat = obj1.transform.localToWorldMatrix;
		Matrix4x4 mat2 = obj2.transform.localToWorldMatrix;
		Array sharedV1 = new Array();
		Array sharedV2 = new Array();
		int i = 0;int j;
		while(i < vertices.Length) {
			j = 0;
			while(j < vertices2.Length) {
				if(Vector3.Distance(mat.MultiplyPoint3x4(vertices[i]),mat2.MultiplyPoint3x4(vertices2[j])) <= threshold) {
					sharedV1.Add(i);
					sharedV2.Add(j);
				}
				++j;
			}
			++i;
		}
		int tmp_id1;
		int tmp_id2;
		Debug.Log("BlendNormals   sharedV1.length = "+sharedV1.length);
		// Mesh1 copies obj1 colors to obj2, Mesh2 the reverse, and Avg writes the mean of each
		// pair to both.
		switch(mode) {
		case NormalsBlendingMode2.Mesh1:
			colors3 = mesh2.colors;
			i = 0;
			while(i < sharedV2.length) {
				tmp_id1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
				tmp_id2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i]);
				colors3[tmp_id2] = mesh.colors[tmp_id1];
				Debug.Log("BlendNormals  changing mesh2.normals["+tmp_id2+"]   =mesh1.normals["+tmp_id1+"]");
				++i;
			}
			if(meshHandling == MeshEffectType.Simple)
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.colors = colors3;
			else if(meshHandling == MeshEffectType.Shared)
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.colors = colors3;
			break;
		case NormalsBlendingMode2.Mesh2:
			colors3 = mesh.colors;
			i = 0;
			while(i < sharedV2.length) {
				tmp_id1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
				colors3[tmp_id1] = mesh2.colors[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i])];
				++i;
			}
			if(meshHandling == MeshEffectType.Simple)
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.colors = colors3;
			else if(meshHandling == MeshEffectType.Shared)
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.colors = colors3;
			break;
		case NormalsBlendingMode2.Avg:
			colors3 = mesh.colors;
			colors4 = mesh2.colors;
			i = 0;
			while(i < sharedV2.length) {
				tmp_id1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV1[i]);
				tmp_id2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i]);
				// Colors are read from the meshes, not from colors3 and colors4, so each pair
				// averages the values from before the loop.
				Color color = (((mesh2.colors[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(sharedV2[i])]) + (mesh.colors[tmp_id1])) / 2);
				colors3[tmp_id1] = color;
				colors4[tmp_id2] = color;
				++i;
			}
			if(meshHandling == MeshEffectType.Simple) {
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.colors = colors3;
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.colors = colors4;
			} else if(meshHandling == MeshEffectType.Shared) {
				(obj1.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.colors = colors3;
				(obj2.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh.colors = colors4;
			}
			break;
		case NormalsBlendingMode2.Multiply:
			break;
		}
	}
	
	public static void MergePoints(GameObject obj1,GameObject obj2,NormalsBlendingMode2 mode,float threshold,MeshEffectType meshHandling) {
	}
}

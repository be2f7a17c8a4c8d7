using UnityEngine;

[ExecuteInEditMode]
public class ZMesh : MonoBehaviour {

    public MeshFilter meshFilter;
    public MeshRenderer meshRenderer;
    public Mesh mesh;

    public Vector3[] vertices;
    public Vector2[] uv;

    public int[] triangles;

    public Vector2 size;

    public bool isEditorMode = false;
    
    //是否反转UV坐标
    public bool isReverse = false;
    
	void Start () {
        CheckBase();
        UpdateMesh();
	}
	
	void Update () {
        // With isEditorMode the mesh is rebuilt every frame so size and isReverse changes show up
        // live.
        if (isEditorMode) {
            UpdateMesh();
        }
    }

    /// <summary>
    /// 检测基础部分
    /// </summary>
    [ContextMenu("CheckBase")]
    void CheckBase() {

        if (meshFilter == null) {
            meshFilter = GetComponent<MeshFilter>();
        }
        if (meshFilter == null) {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }
        // Reading meshFilter.mesh gives a mesh owned by this filter, so the shared asset is not
        // edited. A filter without a mesh would make an empty one on that read, so sharedMesh is
        // checked.
        if (mesh == null && meshFilter.sharedMesh != null) {
            mesh = meshFilter.mesh;
        }
        if (mesh == null) {
            print("mesh==null");
            mesh = new Mesh();
            BaseMesh();
            meshFilter.mesh = mesh;
        }

        if (meshRenderer == null) {
            meshRenderer = GetComponent<MeshRenderer>();
        }
        if (meshRenderer == null) {
            meshRenderer = gameObject.AddComponent<MeshRenderer>();
        }
    }

    /// <summary>
    /// 网格构建
    /// </summary>
    [ContextMenu("BaseMesh")]
    void BaseMesh() {
        vertices = new Vector3[] {
            new Vector3(-1, 1, 0),
            new Vector3(1, 1, 0),
            new Vector3(1, -1, 0),
            new Vector3(-1, -1, 0),
        };
        uv = new Vector2[]{
            new Vector2(0, 1),
            new Vector2(1, 1),
            new Vector2(1, 0),
            new Vector2(0, 0),
        };

        triangles = new int[]{
            0,   1,  2,
            2,   3,  0,
        };
        UpdateMesh();
    }

    /// <summary>
    /// 更新网格
    /// </summary>
    [ContextMenu("UpdateMesh")]
    void UpdateMesh() {
        // The mesh is made once and rebuilt in place on later updates.
        if (mesh == null) {
            mesh = new Mesh();
        }
        mesh.Clear();

        UpdateVertices();
        mesh.vertices = vertices;

        //反转UV
        if (isReverse) {
            // Swaps left and right UVs, mirroring the texture horizontally.
            uv = new Vector2[]{
                new Vector2(1, 1),
                new Vector2(0, 1),
                new Vector2(0, 0),
                new Vector2(1, 0),
            };
        } else {
            uv = new Vector2[]{
                new Vector2(0, 1),
                new Vector2(1, 1),
                new Vector2(1, 0),
                new Vector2(0, 0),
            };
        }
        mesh.uv = uv;

        mesh.triangles = triangles;
        meshFilter.mesh = mesh;
    }
    
    void UpdateVertices() {
        // The unit quad spans -1..1, so size is a half-extent. Example: size (2,1) gives a 4 by 2
        // quad.
        vertices = new Vector3[] {
            new Vector3(-1, 1, 0),
            new Vector3(1, 1, 0),
            new Vector3(1, -1, 0),
            new Vector3(-1, -1, 0),
        }; 
        for (int i = 0; i < vertices.Length; i++) {
            vertices[i].x *= size.x;
            vertices[i].y *= size.y;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Merges every child mesh into one mesh on this object at start.
/// </summary>
public class MeshCombiner : MonoBehaviour
{
    void Start()
    {
        CombineMeshes();
    }

    void Update()
    {
 
    }

    // Convert your Hierarchy of Meshs to 1 Mesh
    public void CombineMeshes()
    {
        // Get all the MeshFilters
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        Mesh combinedMesh = new Mesh();

        // Create a list of CombineInstance instances
        CombineInstance[] combineMesh = new CombineInstance[meshFilters.Length];

        // Create a CombineInstance for every mesh filter
        for (int i = 0; i < meshFilters.Length; i++)
        {
            // Only submesh 0 of each source is taken, so other submeshes are dropped.
            combineMesh[i].subMeshIndex = 0;
            combineMesh[i].mesh = meshFilters[i].sharedMesh;
            // World-space matrices are baked in, so the result fits only if this object sits at
            // the origin unrotated and unscaled.
            combineMesh[i].transform = meshFilters[i].transform.localToWorldMatrix;
        }

        combinedMesh.CombineMeshes(combineMesh);

        // GetComponentsInChildren includes this object's own MeshFilter, so its old mesh is merged
        // before being replaced.
        GetComponent<MeshFilter>().sharedMesh = combinedMesh;
    }
}

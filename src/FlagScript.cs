using UnityEngine;

public class FlagScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows the checkpoint flag; the SkinnedMeshRenderer must sit on the same object.
    /// </summary>
    public void RenderFlag()
    {
        SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer>();
        renderer.enabled = true;
    }

    public void UnRenderFlag()
    {
        SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer>();
        renderer.enabled = false;
    }
}

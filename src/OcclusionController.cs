using UnityEngine;

public class OcclusionController : MonoBehaviour
{
    void Start()
    {
        // Unity takes one entry per layer, 32 in all; layers left at zero use the camera's far
        // clip plane.
        float[] layerCullDistances = new float[32];

        // Assign cull distances for Layer 8
        layerCullDistances[8] = 140;

        // Assign cull distances for Layer 9
        layerCullDistances[9] = 150;

        // Assign cull distances for Layer 10
        layerCullDistances[10] = 220;

        // Assign cull distances for Layer 13
        layerCullDistances[13] = 40;


        // Apply the distances to the main camera
        Camera.main.layerCullDistances = layerCullDistances;
    }
}

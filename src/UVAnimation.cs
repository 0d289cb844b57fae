/*
 * Plays a sprite-sheet animation by setting the material's main texture scale to one tile of a
 * uvTileX by uvTileY grid and moving its offset fps tiles per second, looping.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
    #region Public_Variables
    public int uvTileY = 4;
    public int uvTileX = 4;
    public int fps = 30;
    #endregion
    #region Local_Variables
    int index;
    Vector2 size;
    Vector2 offset;
    public Material mat;
    #endregion
    #region BeforeStart
    void Start()
    {

    }
    #endregion

    #region Functions
    // Update is called once per frame
    void LateUpdate()
    {

        index = (int)(Time.time * fps);
        index = index % (uvTileY * uvTileX);
        size = new Vector2(1.0f / uvTileX, 1.0f / uvTileY);
        int uIndex = index % uvTileX;
        int vIndex = index / uvTileX;

        // Tiles run left to right from the top row: on a 4x4 grid index 5 gives u 1, v 1 and
        // offset (0.25, 0.5).
        offset = new Vector2(uIndex * size.x, (1.0f - size.y) - vIndex * size.y);
        mat.SetTextureOffset("_MainTex", offset);
        mat.SetTextureScale("_MainTex", size);
    }
    #endregion
}

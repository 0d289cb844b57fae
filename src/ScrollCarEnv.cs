/*
 * Gives a car body's material a scrolling environment reflection: a sharp cubemap is set at start,
 * and once moving begins a single swap adds side and top textures and a blurred cubemap, after
 * which a timer sent to the shader advances every physics step.
 */
using UnityEngine;

public class ScrollCarEnv : MonoBehaviour
{
    public bool flipDirection;
    public float speed;
    float timer;
    public bool isMove;

    public Renderer CarBody;

    public Texture SideTex;
    public Texture TopTex;

    public Cubemap Miami_Cube;
    public Cubemap Miami_Blur;

    public bool once;

    // Use this for initialization
    public void Start()
    {
        CarBody.material.SetTexture("_Cube", Miami_Cube);
    }

    void FixedUpdate()
    {
        if (isMove)
        {
            if (!once)
            {
                CarBody.material.SetTexture("_EnvSide", SideTex);
                CarBody.material.SetTexture("_EnvTop", TopTex);
                CarBody.material.SetTexture("_Cube", Miami_Blur);
                // NoTex never resets this flag, so textures it clears are not restored while
                // moving.
                once = true;
            }
            // With speed 2 and a 0.02 s step, the timer changes by 0.04 each step, or by -0.04
            // when flipped; it keeps its value while not moving.
            timer += flipDirection ? Time.deltaTime * -speed : Time.deltaTime * speed;
            CarBody.material.SetFloat("_EnvTimer", timer);
        }
    }

    public void NoTex()
    {
        CarBody.material.SetTexture("_EnvSide", null);
        CarBody.material.SetTexture("_EnvTop", null);
    }
}

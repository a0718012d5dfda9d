// Stand-in for NGUI's UITexture: the texture and shader it would draw, kept as plain data.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public Shader shader;
}

// Stand-in for NGUI's UISprite: the sprite's name and atlas, and the greyed state, kept as plain data.
public class UISprite : UIBasicSprite
{
    public string spriteName;
    public UIAtlas atlas;
    public bool IsGray;
}

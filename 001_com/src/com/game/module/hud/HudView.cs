using UnityEngine;

namespace com.game.module.hud
{
    /// <summary>
    /// The labels and bars that hang over the scene's figures (names, health, speech, the guide
    /// arrow's text): each item is a child of the figure's transform, named by its text, moved by
    /// the offset, its label in the given font size.
    /// </summary>
    public class HudView
    {
        public enum Type
        {
            Text,
            Monster,
            Pet,
            Npc,
            NPC,
            MapPoint,
            Dancer
        }

        public static readonly HudView Instance = new HudView();

        public GameObject AddItem(string text, Transform target, Type type, int fontSize, Vector3 offset = default(Vector3))
        {
            GameObject item = NGUITools.AddChild(target.gameObject);
            item.name = text;
            item.transform.localPosition = offset;
            UILabel label = item.AddComponent<UILabel>();
            label.text = text;
            label.fontSize = fontSize;
            return item;
        }

        // A title over a figure, under the given parent.
        public GameObject AddTitleUI(Transform parent)
        {
            GameObject title = NGUITools.AddChild(parent.gameObject);
            title.name = "title";
            return title;
        }

        // The head shown where a pet died; its first child bobs (a TweenPosition the caller sets).
        public GameObject AddPetDeathHead(Transform parent)
        {
            GameObject head = NGUITools.AddChild(parent.gameObject);
            head.name = "PetDeathHead";
            NGUITools.AddChild(head).AddComponent<TweenPosition>();
            return head;
        }
    }
}

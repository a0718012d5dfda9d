/*
 * Base for chat views that adds a shared top panel with a sound prompt, a quick-reply popup and an
 * emotion picker. InitTopPanel finds the panel's children and makes each popup's mask close that
 * popup. It then builds the quick-reply rows from language keys. Once per session it counts the
 * ChatAtlas animation frames per emotion into ChatMode's shared dictionary, and it sets up the
 * emotion buttons. Subclasses decide what a chosen reply or a clicked emotion does by implementing
 * OnQuickReply and EmotionOnClick.
 */
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Chat;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 聊天顶部公共界面
    /// </summary>
    public abstract class ChatTopPanelView<T> : BaseView<T> where T : new()
    {
        //提示view
        protected GameObject soundBeginView = null;
        protected UILabel soundBeginLabel = null;

        /// <summary>
        /// 快速回复界面
        /// </summary>
        protected GameObject quickReplyView = null;

        /// <summary>
        /// 表情界面
        /// </summary>
        protected GameObject emotionPkgView = null;

        /// <summary>
        /// Set by initEmotions once the emotion buttons are wired, so later InitTopPanel or
        /// InitEmotions calls skip the first-time work.
        /// </summary>
        private bool _isInitEmotions = false;

        protected abstract void OnQuickReply(string reply);

        protected abstract void EmotionOnClick(GameObject obj);

        protected void InitTopPanel()
        {
            FindChild("TopPanel").SetActive(true);

            soundBeginView = FindInChild<Transform>("TopPanel/sound").gameObject;
            soundBeginLabel = FindInChild<UILabel>("TopPanel/sound/label");
            emotionPkgView = FindInChild<Transform>("TopPanel/bq").gameObject;
            // A click on a popup's mask area hides just that popup.
            NGUITools.FindInChild<UIWidgetContainer>(emotionPkgView, "mask").onClick = delegate (GameObject go)
            {
                emotionPkgView.SetActive(false);
            };

            quickReplyView = FindInChild<Transform>("TopPanel/reply").gameObject;
            NGUITools.FindInChild<UIWidgetContainer>(quickReplyView, "mask").onClick = delegate (GameObject go)
            {
                quickReplyView.SetActive(false);
            };

            initQuickReplyLang();
            // The frame table lives on the ChatMode singleton and is only built while it is still
            // empty, so every view shares one count.
            if (ChatMode.Instance.emotionFrameDic.Count == 0)
            {
                BetterList<string> sprites = AtlasManager.Instance.GetAtlas("ChatAtlas").GetListOfSprites();
                foreach (string v in sprites)
                {
                    // Frames are grouped by the first five characters of their sprite name, so
                    // names must be at least that long; for example "emo01_1" and "emo01_2" give
                    // "emo01" a count of 2.
                    string str = v.Substring(0, 5);
                    if (ChatMode.Instance.emotionFrameDic.ContainsKey(str))
                    {
                        ChatMode.Instance.emotionFrameDic[str] = ChatMode.Instance.emotionFrameDic[str] + 1;
                    }
                    else
                    {
                        ChatMode.Instance.emotionFrameDic.Add(str, 1);
                    }
                }
            }

            // On first setup the emotion buttons are prepared and the view is closed right away.
            if (!_isInitEmotions)
            {
                initEmotions();
                CloseView();
            }
        }

        /// <summary>
        /// 初始化快捷语句
        /// </summary>
        private void initQuickReplyLang()
        {
            // The popup is shown while its rows are filled and sized, then hidden again at the
            // end.
            quickReplyView.SetActive(true);
            UITable uiTable = NGUITools.FindInChild<UITable>(quickReplyView, "window/txts");
            // The first row serves as the template cloned for phrases beyond the existing rows, so
            // the table needs at least one child; surplus old rows are left as they are.
            GameObject model = uiTable.transform.GetChild(0).gameObject;
            string key = "ChatView.QuickReply";
            int index = 1;
            // Phrases are read from ChatView.QuickReply1, ChatView.QuickReply2, and so on,
            // stopping at the first missing key.
            while (LanguageManager.ContainsKey(key + index))
            {
                GameObject tmp = null;
                if (index <= uiTable.transform.childCount)
                {
                    tmp = uiTable.transform.GetChild(index - 1).gameObject;
                }
                else
                {
                    tmp = NGUITools.AddChild(uiTable.gameObject, model);
                }
                tmp.name = index.ToString();
                tmp.GetComponent<UILabel>().text = LanguageManager.GetWord(key + index);
                tmp.GetComponent<UIWidgetContainer>().onClick = OnQuickReplyLangClick;
                index += 1;
            }
            // Index now equals the number of phrases found.
            index -= 1;
            float labelH = model.GetComponent<UILabel>().height;
            UISprite diban = NGUITools.FindInChild<UISprite>(quickReplyView, "window/diban");
            // The backdrop height is 28 plus one label height per row plus twice the vertical
            // padding between rows; with 3 rows, labels 24 high and padding 4, that is 28 + 72 +
            // 16 = 116.
            diban.height = (int)(28 + (labelH * index) + (uiTable.padding.y * 2 * (index - 1)));
            quickReplyView.SetActive(false);
        }

        /// <summary>
        /// 快捷回复语言
        /// </summary>
        /// <param name="go"></param>
        private void OnQuickReplyLangClick(GameObject go)
        {
            // The text shown on the clicked row is what gets passed on as the reply.
            string msg = go.GetComponent<UILabel>().text;
            OnQuickReply(msg);
            quickReplyView.SetActive(false);
        }

        public void InitEmotions()
        {
            // Only opens the view while the emotions are not yet set up; otherwise it does
            // nothing.
            if (!_isInitEmotions)
            {
                OpenView();
            }
        }

        protected void initEmotions()
        {
            if (_isInitEmotions)
            {
                return;
            }
            Transform pkg = FindInChild<Transform>("TopPanel/bq/bq_packge");
            foreach (Transform child in pkg)
            {
                UISprite emo = child.GetComponent<UISprite>();
                emo.atlas = AtlasManager.Instance.GetAtlas("ChatAtlas");
                ResetSpriteSize(emo, 36);
                child.GetComponent<Button>().onClick = EmotionOnClick;
                // Each button's name is marked true in ChatMode's shared emotion table.
                ChatMode.Instance.emoDic[child.name] = true;
            }
            _isInitEmotions = true;
        }    

        /// <summary>
        /// 切换表情尺寸大小
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="size"></param>
        protected void ResetSpriteSize(UISprite sprite, int size)
        {
            UISpriteData sd = sprite.atlas.GetSprite(sprite.spriteName);
            if (sd != null)
            {
                // Either way the sprite ends up square at the given size, driven from height for
                // wide frames and from width otherwise; with no sprite data it is left unchanged.
                if (sd.width > sd.height)
                {
                    sprite.aspectRatio = 1f;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1f;
                    sprite.width = size;
                }
            }
        }
    }
}

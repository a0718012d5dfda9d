/*
 * Loads lists of comma-separated name fragments from a bundled XML asset and builds role names
 * from them by following a layout, either at random or from a numeric seed. LoadRandomNameData
 * must finish before getRandomName can return anything but an empty string, because until then the
 * fragment arrays are null. CheckName filters a typed name down to ASCII, CJK ideographs and
 * characters that appear in the special fragments.
 */
using System;
using System.Text;
using UnityEngine;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.login.rolecreate
{
    public class RoleRandomNameMode : BaseMode<RoleRandomNameMode>
    {
        private bool isLoaded = false;
        private const string RANDOM_NAME_URL = "Design/RandomName.assetbundle";
        private string[] _specialName;
        private string[] _manSingleName;
        private string[] _manFirstName;
        private string[] _manSecondName;
        private string[] _womanSingleName;
        private string[] _womanFirstName;
        private string[] _womanSecondName;

        public void LoadRandomNameData(System.Action handler)
        {
            // Once the data is parsed, later calls run the handler at once and synchronously,
            // without reloading.
            if (isLoaded)
            {
                if (null != handler)
                    handler();
                return;
            }

            // The loader's callback receives only the asset, so the handler is kept in a field for
            // LoadRandomNameCallback to run.
            this.handler = handler;

            AssetManager.Instance.LoadAsset<TextAsset>(RANDOM_NAME_URL, LoadRandomNameCallback);
        }

        private System.Action handler = null;

        private void LoadRandomNameCallback(TextAsset nameText)
        {
            var xmlText = nameText.ToString();
            XMLNode deadline = XMLParser.Parse(xmlText);            

            // Each path walks from root into a section and then a subsection, taking the first
            // node at each step and its text. Splitting on commas gives one array entry per
            // fragment.
            string str = deadline.GetValue("root>0>special>0>_text");
            _specialName = str.Split(',');

            str = deadline.GetValue("root>0>man>0>single>0>_text");
            _manSingleName = str.Split(',');

            str = deadline.GetValue("root>0>man>0>first>0>_text");
            _manFirstName = str.Split(',');

            str = deadline.GetValue("root>0>man>0>second>0>_text");
            _manSecondName = str.Split(',');

            str = deadline.GetValue("root>0>women>0>single>0>_text");
            _womanSingleName = str.Split(',');

            str = deadline.GetValue("root>0>women>0>first>0>_text");
            _womanFirstName = str.Split(',');

            str = deadline.GetValue("root>0>women>0>second>0>_text");
            _womanSecondName = str.Split(',');

            // The flag is set before the handler runs, so a handler that calls LoadRandomNameData
            // again returns at once.
            isLoaded = true;

            if (null != handler)
                handler();
        }

        public string getRandomName(int sex, ulong nameValue = 0)
        {
            string[] singleName;
            string[] firstName;
            string[] secondName;
            // Sex 2 selects the women's lists; any other value uses the men's.
            if (sex == 2)
            {
                singleName = _womanSingleName;
                firstName = _womanFirstName;
                secondName = _womanSecondName;
            }
            else
            {
                singleName = _manSingleName;
                firstName = _manFirstName;
                secondName = _manSecondName;
            }

            string name = string.Empty;
            if (singleName == null || firstName == null || secondName == null)
                return name;

            // A layout is an array of token strings. One layout is chosen, then each token appends
            // a fragment.
            var names = DifferentManager.instance.GetRandomRoleNameLayout();
            if (names == null)
                return name;

            int r = 0;
            if (nameValue == 0)
                r = UnityEngine.Random.Range(0, names.Length - 1);
            else
                r = (int)(nameValue % (ulong)names.Length);

            var n = names[r];
            if (n.Length > 4)
                throw new Exception("name layout too long!");
            
            int index = 0;
            ulong first_count = 0;
            ulong second_count = 0;
            ulong special_count = 0;
            ulong single_count = 0;
            foreach (var s in n)
            {
                switch (s)
                {
                    case "s":
                        // For seeded names, each repeat of a token type steps to the next entry:
                        // seed 7 over a 5-entry list picks 2, then 3. Each case keeps its own
                        // counter.
                        index = nameValue == 0 ? UnityEngine.Random.Range(0, singleName.Length - 1) : (int)((nameValue + first_count) % (ulong)singleName.Length);
                        name += singleName[index];
                        first_count++;
                        break;
                    case "d":
                        index = nameValue == 0 ? UnityEngine.Random.Range(0, secondName.Length - 1) : (int)((nameValue + second_count) % (ulong)secondName.Length);
                        name += secondName[index];
                        second_count++;
                        break;
                    case "t":
                        index = nameValue == 0 ? UnityEngine.Random.Range(0, _specialName.Length - 1) : (int)((nameValue + special_count) % (ulong)_specialName.Length);
                        name += _specialName[index];
                        special_count++;
                        break;
                    case "x":
                        index = nameValue == 0 ? UnityEngine.Random.Range(0, firstName.Length - 1) : (int)((nameValue + single_count) % (ulong)firstName.Length);
                        name += firstName[index];
                        // Only the "x" token adds the localized separator after its fragment.
                        name += LanguageManager.GetWord("RoleCreateView.NameSplit");
                        single_count++;
                        break;
                    // Unknown tokens add nothing.
                    default:
                        break;
                }               
            }

            // Newlines that the XML text carries into fragments are removed from the final name.
            var name2 = name.Replace("\n", string.Empty);

            return name2;
        }

        public string CheckName(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            char[] ss = str.ToCharArray();

            // Example: "A中★" becomes "A中" unless ★ occurs in some special fragment. Without loaded
            // special names, only ASCII and CJK ideographs survive.
            for (int i = 0; i < ss.Length; i++)
            {
                if (ss[i] >= 0 && ss[i] <= 127)
                {
                    sb.Append(ss[i]);
                }
                else
                {
                    if (ss[i] >= 0x4E00 && ss[i] <= 0x9FA5)
                    {
                        //汉字
                        sb.Append(ss[i]);
                    }
                    else
                    {
                        foreach (var item in _specialName ?? new string[0])
                        {
                            if (item.Contains(string.Empty + ss[i]))
                            {
                                sb.Append(ss[i]);
                                break;
                            }
                        }
                    }
                }
            }

            return sb.ToString();
        }
    }
}

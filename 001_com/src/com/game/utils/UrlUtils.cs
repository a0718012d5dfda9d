namespace com.game.utils
{
    /// <summary>
    /// Bundle paths of effects, models and the login art, in the layout the code names elsewhere
    /// ("EffectResource/DIZUN/UI/30015/30015.assetbundle", "Model/Monster/id/Model/id.assetbundle").
    /// </summary>
    public class UrlUtils
    {
        private static string Effect(string kind, string id)
        {
            return "EffectResource/DIZUN/" + kind + "/" + id + "/" + id + ".assetbundle";
        }

        public static string GetUIEffectUrl(string id)
        {
            return Effect("UI", id);
        }

        public static string GetMainEffectUrl(string id)
        {
            return Effect("Main", id);
        }

        public static string GetSkillEffectUrl(string id)
        {
            return Effect("Skill", id);
        }

        private static string Model(string kind, string id)
        {
            return "Model/" + kind + "/" + id + "/Model/" + id + ".assetbundle";
        }

        private static string Mapping(string kind, string id, string print)
        {
            return "Model/" + kind + "/" + id + "/FBX/Materials/" + print + ".assetbundle";
        }

        public static string npcModeUrl(string modelId, string modelUrl)
        {
            return Model("Npc", string.IsNullOrEmpty(modelUrl) ? modelId : modelUrl);
        }

        public static string npcMappingUrl(string modelId, string print, string modelUrl)
        {
            return Mapping("Npc", string.IsNullOrEmpty(modelUrl) ? modelId : modelUrl, print);
        }

        public static string monsterModeUrl(string modelId, string modelUrl)
        {
            return Model("Monster", string.IsNullOrEmpty(modelUrl) ? modelId : modelUrl);
        }

        public static string monsterMappingUrl(string modelId, string print, string modelUrl)
        {
            return Mapping("Monster", string.IsNullOrEmpty(modelUrl) ? modelId : modelUrl, print);
        }

        /// <summary>The login logo; ClientUpdate.login_logo names another one when the update list sets it.</summary>
        public static string GetLogoUrl()
        {
            return "UI/Login/" + (string.IsNullOrEmpty(ClientUpdate.login_logo) ? "logo" : ClientUpdate.login_logo) + ".assetbundle";
        }

        public static string GetLogoBg()
        {
            return SDKLoginView.SDKLoginBg;
        }
    }
}

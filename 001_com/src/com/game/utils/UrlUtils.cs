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

        /// <summary>model_url 2 marks a model drawn from the role models; any other value the kind's own folder.</summary>
        private static string Kind(string kind, byte modelUrl)
        {
            return modelUrl == 2 ? "Role" : kind;
        }

        public static string npcModeUrl(string modelId, byte modelUrl)
        {
            return Model(Kind("Npc", modelUrl), modelId);
        }

        public static string npcMappingUrl(string modelId, int print, byte modelUrl)
        {
            return Mapping(Kind("Npc", modelUrl), modelId, print.ToString());
        }

        public static string monsterModeUrl(string modelId, byte modelUrl)
        {
            return Model(Kind("Monster", modelUrl), modelId);
        }

        public static string monsterMappingUrl(string modelId, int print, byte modelUrl)
        {
            return Mapping(Kind("Monster", modelUrl), modelId, print.ToString());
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

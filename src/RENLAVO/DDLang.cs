/*
 * Holds the current language as one static value, en until SetLangType sets another; IsCN_OR_TW is
 * true only for cn or tw.
 */
namespace RENLAVO
{
    public static class DDLang
    {
        public enum LangType
        {
            en,
            cn,
            tw
        }

        static LangType langType = LangType.en;

        public static void SetLangType(LangType type)
        {
            langType = type;
        }

        public static bool IsCN_OR_TW()
        {
            return langType == LangType.cn || langType == LangType.tw;
        }
    }
}

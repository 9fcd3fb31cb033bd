// Stands in for EasyStorage's EasyStorageSettings (the EasyStorage library is not served here).
namespace EasyStorage
{
    public static class EasyStorageSettings
    {
        /// <summary>
        /// The prompts of this replacement are written in English only, the one language the game asks for.
        /// </summary>
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }
}

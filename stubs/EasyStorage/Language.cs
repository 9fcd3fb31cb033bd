// Stands in for EasyStorage's Language (the EasyStorage library is not served here).
namespace EasyStorage
{
    public enum Language
    {
        English
    }
}

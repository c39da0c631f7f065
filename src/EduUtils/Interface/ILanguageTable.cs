/*
 * Looks up localized text for a given token string.
 */
namespace EduUtils.Interface {
    public interface ILanguageTable {
        string getText(string token);
    }
}

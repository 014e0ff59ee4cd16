/*
 * Two enums. SelectedLanguage.Farsi (0) picks the Farsi procedures in Users.
 */
namespace CommonLayer
{
    public enum LengthCom
    {
        DateLong = 25,
        RecLong = 50
    }

    internal enum SelectedLanguage
    {
        Farsi = 0,
        English = 1
    }
}

/*
 * Holds the Status enum, where Show is 1 and Deleted is 0.
 */
namespace Common
{
    public class EnumModel
    {
        public EnumModel()
        { }

        public enum Status
        {
            Show = 1,
            Deleted = 0
        }
    }
}

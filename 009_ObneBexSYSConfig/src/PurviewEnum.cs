/*
 * Permission bit flags as static ints; each is a distinct power of two, so All combines them into
 * 0x1F (31).
 */
namespace ObneBex.SYS.Config
{
    public  abstract class PurviewEnum
    {
        protected PurviewEnum()
        {
        }
        // Fields
        public static int Create = 0x10;
        public static int Delete = 8;
        public static int Modify = 4;
        public static int None = 0;
        public static int Read = 1;
        public static int Write = 2;
        public static int All = (((Read | Write) | Modify) | Delete) | Create;
    }
}

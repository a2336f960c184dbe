/*
 * Maps the integer codes 0 to 2 to labels and renders them as HTML option elements.
 */
using System.Linq;
using System.Text;

namespace ObneBex.SYS.Config
{
    public abstract class SexConst
    {
        protected SexConst(){}

        public static string[] SexArry = new string[] { "未知", "男", "女" };

        public static string GetSexName(int index)
        {
            // Indexes above 2 yield an empty string instead of indexing the array.
            if (index > 2)
                return "";
            return SexArry[index];
        }

        public static string GetOption(int selectindex)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < SexArry.Length; i++)
            {
                // Only the entry equal to selectindex is marked selected; a value such as 5 leaves
                // all three options unselected.
                if (i == selectindex)
                    sb.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>",i,SexArry[i]));
                else
                    sb.Append(string.Format("<option value=\"{0}\">{1}</option>", i, SexArry[i]));

            }
            return sb.ToString();
        }
    }
}

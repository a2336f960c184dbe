/*
 * Builds HTML option tags from the "pickTime" array of a JSON string and marks which ones are
 * selected. With no selectOption, entries whose isDefault is "0" are selected; otherwise the entry
 * whose sVal equals selectOption is selected.
 */
using Obrobex.DBUtility;
using System;
using System.Text;
using System.Net.Json;

using ObneBex.Front.COM;

namespace ObneBex.Front.BLL.Car
{
    public class PickTime : BaseEntity
    {
        private int _isDefault;
        private int _sVal;
        private string _sTxt;

        public int isDefault
        {
            get
            {
                return _isDefault;
            }
            set
            {
                _isDefault = value;
            }
        }

        public int sVal
        {
            get
            {
                return _sVal;
            }
            set
            {
                _sVal = value;
            }
        }

        public string sTxt
        {
            get
            {
                return _sTxt;
            }
            set
            {
                _sTxt = value;
            }
        }

        public static string GetOptionStr(string json, string selectOption = "")
        {
            StringBuilder sb = new StringBuilder();
            JsonArrayCollection c = BaseEntity.GetJsonArrayCollectionByName(json, "pickTime");
            // Placeholder {2} takes either the selected attribute or an empty string, so
            // unselected options keep a space before '>'.
            string strOption = "<option value=\"{0}\" {2}>{1}</option>";
            string strSelected = "selected=\"selected\"";
            foreach (JsonObjectCollection o in c)
            {
                if (string.IsNullOrWhiteSpace(selectOption))
                {
                    // Every entry with isDefault "0" gets selected, so several options can be
                    // marked at once.
                    sb.AppendFormat(strOption, o["sVal"].String(), o["sTxt"].String(), o["isDefault"].String() == "0" ? strSelected : "");
                }
                else
                {
                    // Compared as text: selectOption "30" matches sVal "30" but not "030".
                    sb.AppendFormat(strOption, o["sVal"].String(), o["sTxt"].String(), o["sVal"].String() == selectOption ? strSelected : "");
                }
            }
            return sb.ToString(); ;
        }
    }
}

/*
 * Turns the "desc" array of a JSON string into description entries, either as HTML span markup in
 * array order or as a list of Desc objects that is sorted afterwards. Both paths read the sVal and
 * sTxt keys through BaseEntity.GetJsonArrayCollectionByName.
 */
using Obrobex.DBUtility;
using ObneBex.Front.COM;
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Json;

namespace ObneBex.Front.BLL.Car
{
    public class Desc : BaseEntity
    {
        private string _sVal;
        private string _sTxt;

        public string sVal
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
        

        public static string GetHtmlStr(string json)
        {
            StringBuilder sb = new StringBuilder();
            JsonArrayCollection c = BaseEntity.GetJsonArrayCollectionByName(json, "desc");
            // Each item yields a span carrying sVal as an attribute, with its text prefixed by '*'
            // and followed by a line break; an empty array yields "".
            string strSpan = "<span sVal=\"{0}\">*{1}<br/></span>";
            foreach (JsonObjectCollection o in c)
            {
                sb.AppendFormat(strSpan, o["sVal"].String(), o["sTxt"].String());
            }
            return sb.ToString(); ;
        }

        public static List<Desc> GetEntityArray(string json)
        {
            List<Desc> descList = new List<Desc>();
            JsonArrayCollection c = BaseEntity.GetJsonArrayCollectionByName(json, "desc");
            Desc entity = null;
            foreach (JsonObjectCollection o in c)
            {
                entity = new Desc();
                // sSort must be an integer string; anything else makes int.Parse throw, and the
                // whole list is lost.
                entity.sSort = int.Parse( o["sSort"].String());
                entity.sVal = o["sVal"].String();
                entity.sTxt = o["sTxt"].String();
                descList.Add(entity);
            }
            //--按sort排序
            descList.Sort();
            // Order comes from List.Sort above, which uses the default comparer Desc inherits from
            // BaseEntity and throws if there is none.
            return descList; ;
        }
    }
}

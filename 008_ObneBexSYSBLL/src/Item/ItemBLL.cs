/*
 * Generic table helpers for record editing. They build paging parameter models with a sort clause
 * and turn column metadata tables into a key name or a bracketed field list. They also render HTML
 * option lists with preselected values. Reads, saves and deletes are forwarded to the item data
 * access object, which receives the table name and a column table describing the record.
 */
using ObneBex.SYS.BLL.Item;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Item;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;
using Obrobex.Function;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace ObneBex.SYS.BLL.Item
{
	public class ItemBLL : BaseBLL
	{
		private ObneBex.SYS.DAL.Item.ItemDAL itemDAL = ClassFactory.GetItemDAL();


        /// <summary>
        /// This overload always sorts the key column ascending, with any orderby columns placed
        /// first.
        /// </summary>
        public DataSet List(string pageSize, string page, string tbName, string FieldLists, string pk,string orderby)
        {
            return itemDAL.PaginationReadTable(this.CreatePaginationSqlParameterModel(pageSize, page, tbName, FieldLists, pk, true, orderby));
        }

        public DataSet List(string pageSize, string page, string tbName, string FieldLists, string pk,bool asc,string orderby)
        {
            return itemDAL.PaginationReadTable(this.CreatePaginationSqlParameterModel(pageSize, page, tbName, FieldLists, pk, asc, orderby));
        }

        public PaginationSqlParameterModel CreatePaginationSqlParameterModel(string PageSize, string PageIndex, string tbName, string FieldLists, string pk, bool asc)
        {
            return CreatePaginationSqlParameterModel(PageSize, PageIndex, tbName, FieldLists, pk, asc,"");
        }

        /// <summary>
        /// The key column sorts in the asc direction, and a non-empty orderby is put in front of
        /// it. For example, pk "ID", asc false and orderby "Sort desc" give "Sort desc,[ID] desc".
        /// PrimaryKeyField, IsTotalPage and WhereClause are left empty, so the model carries no
        /// filter.
        /// </summary>
        public PaginationSqlParameterModel CreatePaginationSqlParameterModel(string PageSize, string PageIndex, string tbName, string FieldLists, string pk,bool asc,string orderby)
        {
            PaginationSqlParameterModel m = new PaginationSqlParameterModel();

            m.TableName = tbName;
            m.PrimaryKeyField = "";
            m.ReturnFieldLists = FieldLists;

            if (asc)
            {
                m.SortFieldLists = string.Format("[{0}] asc", pk);
            }
            else
            {
                m.SortFieldLists = string.Format("[{0}] desc", pk);
            }
            if (!string.IsNullOrEmpty(orderby))
            {
                m.SortFieldLists = string.Format("{0},", orderby) + m.SortFieldLists;
            }

            m.PageSize = PageSize;
            m.PageIndex = PageIndex;
            m.IsTotalPage = "";
            m.WhereClause = "";

            return m;
        }

        public string GetPK(DataTable tb)
        {
            // Takes the metadata rows whose pk flag is 1 and returns the colname of the first one.
            DataRow[] drs = tb.Select("pk=1");
            string pk = ReadTableField.GetStringT1Row(drs, "colname");
            return pk;
        }

        /// <summary>
        /// Wraps each colName in brackets and joins them with commas. For example, rows Name and
        /// Age give "[Name],[Age]", and an empty table gives "".
        /// </summary>
        public string GetFieldList(DataTable tb)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                if (i == 0)
                    sb.Append(string.Format("[{0}]", tb.Rows[i]["colName"]));
                else
                    sb.Append( string.Format(",[{0}]", tb.Rows[i]["colName"]));
            }

            return sb.ToString();
        }

        public bool SaveItem(ref string id, string tbName, DataTable TbS,ref string msg)
        {
            return itemDAL.SaveItem(ref id, tbName, TbS, ref msg);
        }

        public bool OneRecord(string tbName, DataTable TbS, ref string msg)
        {
            return itemDAL.OneRecord( tbName, TbS, ref msg);
        }

        public string GetOptionMultipleSelect(string selectids,string pk,string itemname,DataRow[] drs)
        {
            StringBuilder sb = new StringBuilder();
            string id = "";
            string name = "";
            string pattern = "";
            foreach (DataRow dr in drs)
            {
                id = ReadTableField.GetString(dr[pk]);
                name = ReadTableField.GetString(dr[itemname]);

                // The id must match a whole comma-separated entry in selectids. For example, with
                // "1,12" the id 12 is selected but the id 2 is not.
                pattern = "(^|,)" + id + "($|,)";
                if (StringOP.ExecuteRegIsMatch(selectids, pattern))
                    sb.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>", id, name));
                else
                    sb.Append(string.Format("<option value=\"{0}\">{1}</option>", id, name));
            }

            return sb.ToString();
        }

        public DataTable ListTop1Row(string  tbName)
        {
            return itemDAL.ListTop1Row(tbName);
        }

        public DataSet PaginationReadTable(PaginationSqlParameterModel pspm)
        {
            return itemDAL.PaginationReadTable(pspm);
        }

        public bool Del(string id,string tbName,DataTable  dataTable,ref string msg)
        {
            return itemDAL.Del(id, tbName, dataTable, ref msg);
        }

        public DataTable Read(string tbName, string pk, string id)
        {
            return itemDAL.Read(tbName, pk, id);
        }

        public void ClearStaticTable(string tbName)
        {
            itemDAL.ClearStaticTable(tbName);
        }

    }
}

/*
 * Builds generic insert, update, read and delete SQL for any table named by the caller, driven by
 * a schema DataTable (TbS) whose rows describe each column through the fields pk, colName, type,
 * isnullable and colIntro. Column values come from the posted form through RequestParameter.Form,
 * keyed by column name, and every value travels as a parameter while table and column names are
 * spliced into the text inside square brackets. SaveItem, Del and OneRecord report problems
 * through the ref msg string and return false; SaveItem also writes the new or existing key back
 * into its ref id.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Obrobex.DBUtility;
using Obrobex.Function;

namespace ObneBex.SYS.DAL.Item
{
    public class ItemDAL : BaseDAL
    {
        public bool Del(string id, string tbName, DataTable TbS, ref string msg)
        {
            string pk = "";
            DataRow[] dr = TbS.Select("pk=1");
            if (dr.Length == 0)
            {
                msg = "删除失败，主键列数＝0";
                return false;
            }
            pk = ReadTableField.GetString(dr[0]["colname"]);
            string sqlStr = "DELETE [{0}] WHERE [{1}] = @id";
            sqlStr = string.Format(sqlStr, tbName, pk);
            System.Data.Common.DbParameter[] pa = new System.Data.Common.DbParameter[] { DA.CreateParameter("@id", "", id) };
            if (DA.ExecuteCommand(sqlStr, CommandType.Text, pa) > 0)
            {
                return true;
            }
            else
            {
                msg = "删除失败，可能数据不存在或者正被引用。";
                return false;
            }
        }

        /// <summary>
        /// Returns at most one arbitrary row of the table; with no ORDER BY, SQL Server does not
        /// fix which row that is.
        /// </summary>
        public DataTable ListTop1Row(string tbName)
        {
            return DA.GetDataTable(string.Format("select top 1 * from [{0}]", tbName));
        }
        public DataTable Read(string tbName, string pk, string id)
        {
            return DA.GetDataTable(string.Format("select top 1 * from [{0}] where [{1}]=@ID", tbName, pk), new System.Data.Common.DbParameter[] { DA.CreateParameter("@ID", "", id) });
        }
        public void ClearStaticTable(string tbName)
        {
            StaticTables.ClearTables(tbName);
        }

        public bool SaveItem(ref string id, string tbName, DataTable TbS, ref string msg)
        {
            string sqlStr = "";
            ArrayList sqlPara = new ArrayList();
            if (id == "0")
            {//添加
                sqlStr = "INSERT INTO [{0}]({1})VALUES({2});SELECT @@IDENTITY";
                string colList = "";
                string colList1 = "";
                DataRow[] dr = TbS.Select("pk=0");
                if (dr.Length == 0)
                {
                    msg = "添加失败，非主键列数＝0";
                    return false;
                }
                string colName = "";
                string colValue = "";
                string colType = "";
                string colNull = "";
                for (int i = 0; i < dr.Length; i++)
                {
                    colName = ReadTableField.GetString(dr[i]["colName"]);
                    colType = ReadTableField.GetString(dr[i]["type"]);
                    colNull = ReadTableField.GetString(dr[i]["isnullable"]);
                    // A bit column calls RequestParameter.Form with "0" as the second argument, so
                    // an unchecked checkbox that posts nothing does not trip the required-field
                    // check.
                    if (colType == "bit")
                        colValue = RequestParameter.Form(colName, "0");
                    else
                        colValue = RequestParameter.Form(colName);

                    if (string.IsNullOrEmpty(colValue) && colNull == "0")
                    {
                        msg = "请正确填写：" + ReadTableField.GetString(dr[i]["colIntro"]);
                        return false;
                    }
                    // The first column starts the list with no leading comma; each later one
                    // appends ",[col]" and ",@col", keeping the column list and the value list in
                    // the same order.
                    if (string.IsNullOrEmpty(colList))
                    {
                        colList = string.Format("[{0}]", colName);
                        colList1 = string.Format("@{0}", colName);
                    }
                    else
                    {
                        colList += string.Format(",[{0}]", colName);
                        colList1 += string.Format(",@{0}", colName);
                    }
                    sqlPara.Add(DA.CreateParameter(string.Format("@{0}", colName), "", colValue));
                }
                if (string.IsNullOrEmpty(colList))
                {
                    msg = "数据设计，缺少必填项";
                    return false;
                }
                sqlStr = string.Format(sqlStr, tbName, colList, colList1);
            }
            else
            {//修改
                // The trailing "select @_pkValue" makes ExecuteScalar return the key on the update
                // path as well, so both branches end in the same assignment to id.
                sqlStr = "UPDATE [{0}] SET {1} WHERE [{2}] = @_pkValue;select @_pkValue";
                string colList = "";
                string pk = GetPK(TbS);
                if (string.IsNullOrEmpty(pk))
                {
                    msg = "修改失败，主键列数＝0";
                    return false;
                }
                DataRow[] dr = TbS.Select("pk=0");
                if (dr.Length == 0)
                {
                    msg = "添加失败，非主键列数＝0";
                    return false;
                }
                string colName = "";
                string colValue = "";
                string colType = "";
                string colNull = "";
                for (int i = 0; i < dr.Length; i++)
                {
                    colName = ReadTableField.GetString(dr[i]["colName"]);
                    colType = ReadTableField.GetString(dr[i]["type"]);
                    colNull = ReadTableField.GetString(dr[i]["isnullable"]);
                    if (colType == "bit")
                        colValue = RequestParameter.Form(colName, "0");
                    else
                        colValue = RequestParameter.Form(colName);

                    if (string.IsNullOrEmpty(colValue) && colNull == "0")
                    {
                        msg = "请正确填写：" + ReadTableField.GetString(dr[i]["colIntro"]);
                        return false;
                    }
                    if (string.IsNullOrEmpty(colList))
                    {
                        colList = string.Format("[{0}] = @{0}", colName);
                    }
                    else
                    {
                        colList += string.Format(",[{0}] = @{0}", colName);
                    }
                    sqlPara.Add(DA.CreateParameter(string.Format("@{0}", colName), "", colValue));
                }
                if (string.IsNullOrEmpty(colList))
                {
                    msg = "数据设计，缺少必填项";
                    return false;
                }
                // @_pkValue starts with an underscore so it cannot clash with the @colName
                // parameters built from ordinary column names.
                sqlPara.Add(DA.CreateParameter("@_pkValue", "", id));
                sqlStr = string.Format(sqlStr, tbName, colList, pk);
            }
            System.Data.Common.DbParameter[] pa = (System.Data.Common.DbParameter[])sqlPara.ToArray(typeof(System.Data.Common.DbParameter));
            id = DA.ExecuteScalar(sqlStr, CommandType.Text, pa).ToString();
            return true;
        }
        /// <summary>
        /// Returns the key column name from the pk=1 schema rows through
        /// ReadTableField.GetStringT1Row; SaveItem treats an empty result as having no key column.
        /// </summary>
        public string GetPK(DataTable tb)
        {
            DataRow[] dr = tb.Select("pk=1");
            string colName = ReadTableField.GetStringT1Row(dr, "colname");
            return colName;
        }
        /// <summary>
        /// Writes the posted non-key values into the table using the same validation as SaveItem.
        /// The statement has no WHERE clause, so the SET list applies to every row in the table.
        /// Returns false when no row was affected.
        /// </summary>
        public bool OneRecord(string tbName, DataTable TbS, ref string msg)
        {
            string sqlStr = "UPDATE [{0}] SET {1}";
            ArrayList sqlPara = new ArrayList();
            DataRow[] dr = TbS.Select("pk=0");
            if (dr.Length == 0)
            {
                msg = "添加失败，非主键列数＝0";
                return false;
            }
            string colName = "";
            string colValue = "";
            string colType = "";
            string colNull = "";
            string colList = "";
            for (int i = 0; i < dr.Length; i++)
            {
                colName = ReadTableField.GetString(dr[i]["colName"]);
                colType = ReadTableField.GetString(dr[i]["type"]);
                colNull = ReadTableField.GetString(dr[i]["isnullable"]);
                if (colType == "bit")
                    colValue = RequestParameter.Form(colName, "0");
                else
                    colValue = RequestParameter.Form(colName);

                if (string.IsNullOrEmpty(colValue) && colNull == "0")
                {
                    msg = "请正确填写：" + ReadTableField.GetString(dr[i]["colIntro"]);
                    return false;
                }
                if (string.IsNullOrEmpty(colList))
                {
                    colList = string.Format("[{0}] = @{0}", colName);
                }
                else
                {
                    colList += string.Format(",[{0}] = @{0}", colName);
                }
                sqlPara.Add(DA.CreateParameter(string.Format("@{0}", colName), "", colValue));
            }
            if (string.IsNullOrEmpty(colList))
            {
                msg = "数据设计，缺少必填项";
                return false;
            }
            sqlStr = string.Format(sqlStr, tbName, colList);
            System.Data.Common.DbParameter[] pa = (System.Data.Common.DbParameter[])sqlPara.ToArray(typeof(System.Data.Common.DbParameter));
            if (DA.ExecuteCommand(sqlStr, CommandType.Text, pa) > 0)
            {
                return true;
            }
            else
            {
                msg = "修改失败，可能数据不存在";
                return false;
            }
        }
    }
}

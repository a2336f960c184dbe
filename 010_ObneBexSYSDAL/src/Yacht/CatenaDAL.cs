/*
 * Reads and writes yacht catena rows in Y_Catena, each with a directory name, display name, SEO
 * text, content, picture and sort order, tied to a shop. Reads bind their filters as parameters,
 * and Insert and Update share one parameter builder fed from form values. GetCatenaName looks the
 * name up in a table obtained through StaticTables rather than querying through DA. CountYacht and
 * Delete work on one catena ID, and CountYacht reports how many Y_Yacht rows still reference it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Yacht
{

    public class CatenaDAL : BaseDAL
    {
        public DataTable List(string shopID)
        {
            // Only the given shop's rows, ordered by OrderID descending and then newest CatenaID
            // first.
            string strsql = @"SELECT [CatenaID],[DirName],[CatenaName],[keywords],[description],[PicUrl],[OrderID],[title],ShopID FROM [Y_Catena] where ShopID=@ShopID order by OrderID desc,[CatenaID] desc";


            DbParameter[] ParamTable ={
                                DA.CreateParameter("@shopID","",shopID),                                 
                            };
            return DA.GetDataTable(strsql, ParamTable);

        }

        public DataTable Read(string catenaID)
        {
            // A null or empty id becomes 0, so the lookup binds CatenaID 0 rather than an empty
            // value.
            if (string.IsNullOrEmpty(catenaID))
            {
                catenaID = "0";
            }
            string strsql = @"SELECT [CatenaID],[DirName],[CatenaName],[EName],[keywords],[description],[Content],[PicUrl],[OrderID],[title] FROM [Y_Catena] where CatenaID=@CatenaID";

            DbParameter[] ParamTable ={
                                DA.CreateParameter("@CatenaID","",catenaID)
                            };
            return DA.GetDataTable(strsql, ParamTable);
        }
        public DataTable ReadByDir(string catenaDir)
        {            
            // The 1=1 base lets the optional DirName filter be appended with and. With an empty
            // catenaDir, every catena of every shop is returned.
            string strsql = @"SELECT [CatenaID],[DirName],[CatenaName],[keywords],[description],[Content],[PicUrl],[OrderID],[title] FROM [Y_Catena] where 1=1";
            if (!string.IsNullOrEmpty(catenaDir))
            {
                strsql += " and DirName=@DirName";
                DbParameter[] ParamTable ={
                                DA.CreateParameter("@DirName","",catenaDir)
                            };
                return DA.GetDataTable(strsql, ParamTable);
            }

            return DA.GetDataTable(strsql);
        }

        public string Insert(NameValueCollection values)
        {
            // select @@IDENTITY returns the new CatenaID as text. ShopID is written only here, so
            // Update never moves a catena to another shop.
            string strSql = @"INSERT INTO [Y_Catena]([DirName],[CatenaName],[EName],[keywords],[description],[Content],[PicUrl],[OrderID],[title],ShopID)VALUES(@DirName,@CatenaName,@EName,@keywords,@description,@Content,@PicUrl,@OrderID,@title,@ShopID);select @@IDENTITY";
            string reValue = DA.ExecuteScalar(strSql, CommandType.Text, GetDbParameter(values)).ToString();

            return reValue;
        }

        public string Update(NameValueCollection values)
        {
            // Returns the catena ID value that was sent in, whether or not a row changed.
            string strSql = @"UPDATE [Y_Catena] SET [DirName] = @DirName,[CatenaName] = @CatenaName,[EName]=@EName,[keywords] = @keywords,[description] = @description,[Content] = @Content,[PicUrl] = @PicUrl,[OrderID] = @OrderID,[title] = @title WHERE [CatenaID] = @CatenaID;select @CatenaID";
            return DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();
        }

        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // One array serves both statements; ShopID is read from the form even for Update,
            // whose statement does not use it.
            DbParameter[] parms ={
                                DA.CreateParameter("@catenaID","",values["catenaID"]),
                                DA.CreateParameter("@CatenaName","",values["CatenaName"]),
                                DA.CreateParameter("@DirName","",values["DirName"]),
                                DA.CreateParameter("@Content","",values["Content"]),
                                DA.CreateParameter("@PicUrl","",values["PicUrl"]),
                                DA.CreateParameter("@OrderID","",values["OrderID"]),
                                DA.CreateParameter("@title","",values["title"]),                                 
                                DA.CreateParameter("@keywords","",values["keywords"]),
                                DA.CreateParameter("@description","",values["description"]),
                                DA.CreateParameter("@ShopID","",values["ShopID"]),
                                DA.CreateParameter("@EName","",values["EName"])
                                        };
            return parms;
        }

        /// <summary>
        /// 根据栏目ID取得其栏目名称
        /// </summary>
        /// <param name="catenaID">栏目ID</param>
        /// <returns></returns>
        public string GetCatenaName(string catenaID)
        {
            // Takes the four listed columns of y_catena from StaticTables and filters them in
            // memory. catenaID is unquoted, so it must be numeric text; e.g. "5" gives catenaID=5.
            DataRow[] rows = StaticTables.GetSTable("y_catena", "CatenaID,CatenaName,DirName,OrderID").Select(string.Format("catenaID={0}", catenaID));
            return ReadTableField.GetStringT1Row(rows, "CatenaName");
        }


        /// <summary>
        /// 统计某栏目下的行程数
        /// </summary>
        /// <param name="catenaID">栏目ID</param>
        /// <returns></returns>
        public int CountYacht(string catenaID)
        {
            // Counts the Y_Yacht rows that point at the catena; a nonzero result means items are
            // still filed under it.
            string strSql = "select count(1) from [Y_Yacht] where catenaID=@catenaID";
            DbParameter[] ParamTable ={
                                DA.CreateParameter("@catenaID","",catenaID)
                            };
            return Convert.ToInt32(DA.ExecuteScalar(strSql, ParamTable));
        }

        /// <summary>
        /// 删除某栏目
        /// </summary>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public int Delete(string catenaID)
        {
            // Deletes only the Y_Catena row; Y_Yacht rows that reference it are untouched here, so
            // CountYacht can be checked first.
            string strSql = "delete from [Y_Catena] where catenaID=@catenaID";
            DbParameter[] ParamTable ={
                                DA.CreateParameter("@catenaID","",catenaID)
                            };
            // Returns the number of rows affected, 0 when no catena has that id.
            return DA.ExecuteCommand(strSql, ParamTable);
        }
    }
}

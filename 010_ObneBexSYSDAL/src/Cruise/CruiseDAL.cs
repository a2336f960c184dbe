/*
 * Reads, pages, inserts, updates and deletes cruise rows in C_Cruise, and lists the C_City and
 * C_Area tables in full. Single-row reads and writes bind named parameters built with
 * DA.CreateParameter. The paging filter and the delete are built as SQL text, with each value
 * passed through ToSqlLiteral first. Insert and Update share GetDbParameter, so both read the same
 * NameValueCollection keys, and each returns an ID as a string: the new identity for Insert, the
 * echoed cruiseID for Update.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using System.Collections;
using Obrobex.DBUtility;
namespace ObneBex.SYS.DAL.Cruise
{
    public class CruiseDAL : BaseDAL
    {
        /// <summary>
        /// 读取邮轮信息
        /// </summary>
        /// <param name="cruiseID">邮轮ID,为空时为0</param>
        /// <returns></returns>
        public DataTable Read(string cruiseID)
        {
            // An empty or null ID is replaced by "0" so the query always has a value to bind
            // instead of null.
            if (string.IsNullOrEmpty(cruiseID))
                cruiseID = "0";
            string comText = "SELECT * FROM [C_Cruise] where [cruiseID]=@cruiseID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@cruiseID","", cruiseID)
                                };

            return DA.GetDataTable(comText, cmdParms);
        }
        /// <summary>
        /// 获取邮轮信息分页列表
        /// </summary>
        /// <param name="pageSize">一页多少记录</param>
        /// <param name="pageIndex">现在所在页的ID</param>
        /// <param name="brandID">品牌ID;如果没有指定的邮轮类型,为空则获取全部</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string brandID, String shopID)
        {
            //定义一个分页查询参数对象
            PaginationSqlParameterModel pspm = new PaginationSqlParameterModel();
            //获取C_Cruise表数据
            pspm.TableName = "C_Cruise c,C_Brand cb";
            pspm.PrimaryKeyField = "";
            pspm.ReturnFieldLists = "c.*,cb.BrandName";
            // Rows are sorted by OrderID and then CruiseID, both descending, so a higher OrderID
            // puts a cruise nearer the first page.
            pspm.SortFieldLists = " c.[OrderID] desc,c.[CruiseID] desc";
            pspm.PageSize = pageSize;
            pspm.PageIndex = pageIndex;
            pspm.IsTotalPage = "";


            StringBuilder strWhere = new StringBuilder();
            // The shop filter is always applied: a null shopID becomes an empty string and single
            // quotes are doubled, so ab'c is written as 'ab''c'. The join c.BrandID=cb.BrandID
            // pairs each cruise with its brand so that BrandName can be returned.
            strWhere.Append("(c.BrandID=cb.BrandID)  and cb.ShopID='" + (shopID ?? "").Replace("'", "''") + "'");
            // The brand filter is added only when brandID is given; otherwise every brand of the
            // shop is included.
            if (!string.IsNullOrEmpty(brandID))
                strWhere.AppendFormat(" and (c.[brandID]={0})", ToSqlLiteral(brandID));

            //设置查询条件
            pspm.WhereClause = strWhere.ToString();
            // The filled parameter model goes to the base class's PaginationReadTable, whose
            // DataSet is returned unchanged.
            return PaginationReadTable(pspm);


        }

        

        /// <summary>
        /// 
        /// </summary>
        /// <param name="values">包含邮轮ID，BrandID，CruiseName,PicUrl等字段的参数</param>
        /// <returns>CruiseID</returns>
        public string Insert(NameValueCollection values)
        {
            // The batch ends with select @@IDENTITY, so the scalar is the identity value generated
            // for the new row, turned into a string. GetDbParameter also supplies @cruiseID, which
            // this statement does not use.
            string comText = "INSERT INTO [C_Cruise](CruiseName,EName,BrandID,PicUrl,Tonnage,FirstDate,Width,Length,Speed,Capacity,Decks,Description,OrderID,DecorationT,Voltage,RoomNum,Banner)VALUES"
                           + "(@CruiseName,@EName,@BrandID,@PicUrl,@Tonnage,@FirstDate,@Width,@Length,@Speed,@Capacity,@Decks,@Description,@OrderID,@DecorationT,@Voltage,@RoomNum,@Banner);select @@IDENTITY";
            string tID = DA.ExecuteScalar(comText, CommandType.Text, GetDbParameter(values)).ToString();


            return tID;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="values">包含邮轮ID，BrandID，CruiseName,PicUrl等字段的参数</param>
        /// <returns>CruiseID</returns>
        public string Update(NameValueCollection values)
        {

            // The trailing select @cruiseID makes the scalar echo the ID that was passed in, so
            // the caller gets back its own cruiseID rather than a count of changed rows.
            string comText = "UPDATE [C_Cruise] SET CruiseName=@CruiseName,EName=@EName,BrandID=@BrandID,PicUrl=@PicUrl,Tonnage=@Tonnage,FirstDate=@FirstDate,Width=@Width,Length=@Length,Speed=@Speed,Capacity=@Capacity,Decks=@Decks,Description=@Description,OrderID=@OrderID,DecorationT=@DecorationT,Voltage=@Voltage,RoomNum=@RoomNum,Banner=@Banner WHERE [cruiseID] = @cruiseID;select @cruiseID";
            return DA.ExecuteScalar(comText, GetDbParameter(values)).ToString();
        }
        /// <summary>
        /// Builds one parameter per field from the same keys for both Insert and Update; a key
        /// missing from the collection makes the NameValueCollection indexer return null, and that
        /// null is what DA.CreateParameter receives.
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] cmdParms ={
									   DA.CreateParameter("@cruiseID","", values["cruiseID"]),
                                       DA.CreateParameter("@CruiseName","", values["CruiseName"]),
                                        DA.CreateParameter("@EName","", values["EName"]),
                                       DA.CreateParameter("@BrandID","", values["BrandID"]),
									   DA.CreateParameter("@PicUrl","", values["PicUrl"]),
									    DA.CreateParameter("@Tonnage","", values["Tonnage"]),
									     DA.CreateParameter("@FirstDate","", values["FirstDate"]),
                                         DA.CreateParameter("@Speed","", values["Speed"]),
                                        DA.CreateParameter("@Length","", values["Length"]),
                                        DA.CreateParameter("@Width","", values["Width"]),
                                        DA.CreateParameter("@Capacity","", values["Capacity"]),
                                        DA.CreateParameter("@Decks","", values["Decks"]),
                                        DA.CreateParameter("@description","", values["description"]),
                                        DA.CreateParameter("@OrderID","", values["OrderID"]),
                                        DA.CreateParameter("@DecorationT","", values["DecorationT"]),
                                        DA.CreateParameter("@Voltage","", values["Voltage"]),
                                        DA.CreateParameter("@RoomNum","", values["RoomNum"]),
                                         DA.CreateParameter("@Banner","", values["Banner"])
								};


            return cmdParms;
        }
        /// <summary>
        /// The single delete statement is placed in an ArrayList because this DA.ExecuteCommand
        /// call takes a command list and returns a Boolean.
        /// </summary>
        public Boolean Delete(string cruiseID)
        {
            ArrayList com = new ArrayList();
            // ToSqlLiteral quotes the ID, so the filter compares cruiseID with a string literal
            // such as '12'.
            com.Add(string.Format("delete from [C_Cruise] where cruiseID={0};", ToSqlLiteral(cruiseID)));

            return DA.ExecuteCommand(com);
        }
        /// <summary>
        /// ListCity
        /// </summary>
        /// <returns></returns>
        public DataTable ListCity()
        {
            // Returns every city, highest OrderID first, with ties ordered by CityID descending.
            string comText = "select * from C_City order by OrderID desc,CityID desc";
            return DA.GetDataTable(comText);
        }
        public DataTable ListArea()
        {
            // Areas use the same ordering: OrderID descending, then AreaID descending.
            string comText = "select * from C_Area order by OrderID desc,AreaID desc";
            return DA.GetDataTable(comText);
        }
        /// <summary>
        /// Wraps a value as a SQL string literal. Null is treated as empty, and each single quote
        /// is doubled, so ab'c becomes 'ab''c'.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
    }
}

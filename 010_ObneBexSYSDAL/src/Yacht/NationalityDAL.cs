/*
 * Maintains Y_Nationality rows, each belonging to a yacht through YachtID and carrying an IsBase
 * flag. Reads bind named parameters. Delete and SetBaseNationality assemble SQL with ToSqlLiteral
 * and pass command lists to DA.ExecuteCommand. Insert and Update both write IsBase as 0, so the
 * flag is set to 1 only by SetBaseNationality, which first clears it on the yacht's other rows.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using System.Collections;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Yacht
{
    public class NationalityDAL:BaseDAL
    {
        public DataTable ListNationality(string yachtID)
        {
            // An empty or null yachtID becomes "0" so a value is always bound.
            if (string.IsNullOrEmpty(yachtID))
                yachtID = "0";
            // Rows are ordered by OrderID descending, then YNID ascending.
            string comText = "SELECT [YNID],[YachtID],[YPNName],[IsBase],[ReadMe],[OrderID] FROM [Y_Nationality] where [YachtID]=@YachtID order by OrderID desc,YNID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@YachtID","", yachtID)
                                };
            return DA.GetDataTable(comText, cmdParms);
                    
        }

        public DataTable Read(string yNID)
        {
            // An empty or null yNID becomes "0" in the same way.
            if (string.IsNullOrEmpty(yNID))
                yNID = "0";
            string comText = "SELECT [YNID],[YachtID],[YPNName],[IsBase],[ReadMe],[OrderID] FROM [Y_Nationality] where [yNID]=@yNID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@yNID","", yNID)
                                };
            return DA.GetDataTable(comText, cmdParms);
        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="yNID">条件</param>
        /// <returns></returns>
        public Boolean Delete(string yNID)
        {
            ArrayList com = new ArrayList();
            // Y_Price rows that reference this yNID are deleted before the Y_Nationality row
            // itself, with both statements in one list.
            com.Add(string.Format( "delete from [Y_Price] where yNID={0};", ToSqlLiteral(yNID)) );
            com.Add(string.Format("delete from [Y_Nationality] where yNID={0};", ToSqlLiteral(yNID)));
            return DA.ExecuteCommand(com); 
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="values">包含yNID，YachtID，YPNName等字段的参数</param>
        /// <returns>yNID，如果没有插入成功,返回空</returns>
        public string Insert(NameValueCollection values)
        {
            // IsBase is written as the literal 0, and select @@IDENTITY yields the new YNID as a
            // string.
            string comText = "INSERT INTO [Y_Nationality]([YachtID],[YPNName],[IsBase],[ReadMe],[OrderID])VALUES(@YachtID,@YPNName,0,@ReadMe,@OrderID);select @@IDENTITY";
            string yNID = DA.ExecuteScalar( comText, CommandType.Text,  GetDbParameter(values)).ToString();


            return yNID;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="values">包含yNID，YachtID，YPNName等字段的参数</param>
        /// <returns>yNID，如果没有插入成功,返回空</returns>
        public string Update(NameValueCollection values)
        {
            // Updating also resets IsBase to 0, so editing the base row clears its base status
            // until SetBaseNationality is called again. The trailing select echoes the YNID that
            // was supplied.
            string comText = "UPDATE [Y_Nationality] SET [YachtID] = @YachtID,[YPNName] = @YPNName,[IsBase] = 0,[ReadMe] = @ReadMe,[OrderID]=@OrderID WHERE [YNID] = @YNID;select @YNID";
            return DA.ExecuteScalar(comText, GetDbParameter(values)).ToString(); 
        }

        
        /// <summary>
        /// Shared by Insert and Update; the yNID value is bound for both, though only Update's
        /// WHERE clause uses it.
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] cmdParms ={
									   DA.CreateParameter("@yNID","", values["yNID"]),
                                       DA.CreateParameter("@YachtID","", values["YachtID"]),
                                       DA.CreateParameter("@YPNName","", values["YPNName"]),
                                       DA.CreateParameter("@ReadMe","", values["ReadMe"]),
                                       DA.CreateParameter("@OrderID","", values["OrderID"])
								};


            return cmdParms;
        }
        /// <summary>
        /// 设置船仓默认类型
        /// </summary>
        /// <param name="yNID"></param>
        /// <param name="yachtID"></param>
        /// <param name="isBase">0取消，1设置</param>
        /// <returns></returns>
        public Boolean SetBaseNationality(string yNID, string yachtID, string isBase)
        {
            // isBase "0" clears the flag on the given row only. isBase "1" clears it on all of the
            // yacht's rows and then sets it on the given one, leaving a single base row for that
            // yacht. Any other value adds no statements, so an empty list is passed on.
            ArrayList com = new ArrayList();

            if ("0" == isBase)
                com.Add(string.Format("UPDATE [Y_Nationality] set IsBase=0 where yNID={0}", ToSqlLiteral(yNID)));
            if ("1" == isBase)
            {
                // Clearing before setting matters: in the reverse order the yacht-wide reset would
                // also clear the row just marked.
                com.Add(string.Format("UPDATE [Y_Nationality] set IsBase=0 where yachtID={0}", ToSqlLiteral(yachtID)));
                com.Add(string.Format("UPDATE [Y_Nationality] set IsBase=1 where yNID={0}", ToSqlLiteral(yNID)));
            }
            return DA.ExecuteCommand(com);

        }
        /// <summary>
        /// Null becomes empty and single quotes are doubled before the value is wrapped in quotes.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
    }
}

/*
 * Maintains the room categories of a yacht in Y_Room, each row tied to a yacht through YachtID and
 * carrying an IsBase flag. List and Read bind named parameters. Insert and Update share
 * GetDbParameter and return an ID as a string. Delete and SetBaseRoom assemble SQL with
 * ToSqlLiteral and pass command lists to DA.ExecuteCommand. Insert and Update both write IsBase as
 * 0, so SetBaseRoom is the only method here that sets it to 1, and it first clears the flag on the
 * yacht's other rooms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using System.Collections;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Yacht
{
    /// <summary>
    /// 房间类别
    /// </summary>
    public class Room : BaseDAL
    {
        /// <summary>
        /// 读取类别列表
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable List(string yachtID)
        {
            // An empty or null yachtID becomes "0" so the query always has a value to bind.
            if (string.IsNullOrEmpty(yachtID))
                yachtID = "0";
            // Rooms of one yacht are ordered by OrderID descending, then YRID ascending.
            string comText = "SELECT [YRID],[YachtID],[YRName],[Quantity],[PFlat],[PEffect],[CabinSize],[RStructure],[RBed],[RFacility],[SellUnit],[IsBase],[OrderID] FROM [Y_Room] where [YachtID]=@YachtID order by orderID desc,YRID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@YachtID","", yachtID)
                                };
            return DA.GetDataTable(comText, cmdParms);

        }

        public DataTable Read(string yRID)
        {
            // An empty or null yRID is replaced by "0" in the same way.
            if (string.IsNullOrEmpty(yRID))
                yRID = "0";
            string comText = "SELECT [YRID],[YachtID],[YRName],[Quantity],[PFlat],[PEffect],[CabinSize],[RStructure],[RBed],[RFacility],[SellUnit],[IsBase],[OrderID] FROM [Y_Room] where [yRID]=@yRID";
            DbParameter[] cmdParms ={
                                       DA.CreateParameter("@yRID","", yRID)
                                };
            return DA.GetDataTable(comText, cmdParms);
        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="yRID">条件</param>
        /// <returns></returns>
        public Boolean Delete(string yRID)
        {
            ArrayList com = new ArrayList();
            // Y_Price rows that reference this room are deleted before the Y_Room row itself, and
            // both statements go to DA.ExecuteCommand in one list.
            com.Add(string.Format("delete from [Y_Price] where yRID={0};", ToSqlLiteral(yRID)));
            com.Add(string.Format("delete from [Y_Room] where yRID={0};", ToSqlLiteral(yRID)));
            return DA.ExecuteCommand(com);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="values">包含yRID，YachtID，YRName等字段的参数</param>
        /// <returns>yRID，如果没有插入成功,返回空</returns>
        public string Insert(NameValueCollection values)
        {
            // IsBase is written as the literal 0 rather than taken from values, and the trailing
            // select @@IDENTITY yields the new YRID.
            string comText = "INSERT INTO [Y_Room]([YachtID],[YRName],[Quantity],[PFlat],[PEffect],[CabinSize],[RStructure],[RBed],[RFacility],[SellUnit],[IsBase],[OrderID])VALUES(@YachtID,@YRName,@Quantity,@PFlat,@PEffect,@CabinSize,@RStructure,@RBed,@RFacility,@SellUnit,0,@OrderID);select @@IDENTITY";
            string yRID = DA.ExecuteScalar(comText, CommandType.Text, GetDbParameter(values)).ToString();


            return yRID;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="values">包含yRID，YachtID，YRName等字段的参数</param>
        /// <returns>yRID，如果没有插入成功,返回空</returns>
        public string Update(NameValueCollection values)
        {
            // Updating also resets IsBase to 0, so editing the base room clears its base status
            // until SetBaseRoom is called again. The trailing select echoes the YRID that was
            // supplied.
            string comText = "UPDATE [Y_Room] SET [YachtID] = @YachtID,[YRName] = @YRName,[Quantity] = @Quantity,[PFlat] = @PFlat,[PEffect] = @PEffect,[CabinSize] = @CabinSize,[RStructure] = @RStructure,[RBed] = @RBed,[RFacility] = @RFacility,[SellUnit] = @SellUnit,[IsBase] = 0,[OrderID]=@OrderID WHERE [YRID] = @YRID;select @YRID";
            return DA.ExecuteScalar(comText, GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// Shared by Insert and Update; the yRID value is bound for both, though only Update's
        /// WHERE clause uses it. No IsBase parameter exists, because both statements hard-code that
        /// column.
        /// </summary>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] cmdParms ={
									   DA.CreateParameter("@yRID","", values["yRID"]),
                                       DA.CreateParameter("@YachtID","", values["YachtID"]),
                                       DA.CreateParameter("@YRName","", values["YRName"]),
                                        DA.CreateParameter("@Quantity","", values["Quantity"]),
                                        DA.CreateParameter("@CabinSize","", values["CabinSize"]),
                                        DA.CreateParameter("@SellUnit","", values["SellUnit"]),
                                        DA.CreateParameter("@RStructure","", values["RStructure"]),
                                       DA.CreateParameter("@RBed","", values["RBed"]),
                                        DA.CreateParameter("@RFacility","", values["RFacility"]),
                                       DA.CreateParameter("@PFlat","", values["PFlat"]),
                                       DA.CreateParameter("@PEffect","", values["PEffect"]),
									   DA.CreateParameter("@OrderID","", values["OrderID"])
								};


            return cmdParms;
        }
        /// <summary>
        /// 设置房间默认类型
        /// </summary>
        /// <param name="yRID"></param>
        /// <param name="yachtID"></param>
        /// <param name="isBase">0取消，1设置</param>
        /// <returns></returns>
        public Boolean SetBaseRoom(string yRID, string yachtID, string isBase)
        {
            // isBase "0" clears the flag on the given room only. isBase "1" clears it on every
            // room of the yacht and then sets it on the given one. Any other value adds no
            // statements, so an empty list is passed on.
            ArrayList com = new ArrayList();

            if ("0" == isBase)
                com.Add(string.Format("UPDATE [Y_Room] set IsBase=0 where yRID={0}", ToSqlLiteral(yRID)));
            if ("1" == isBase)
            {
                // The yacht-wide reset runs before the set, since in the reverse order it would
                // also clear the room just marked; this leaves one base room for the yacht.
                com.Add(string.Format("UPDATE [Y_Room] set IsBase=0 where yachtID={0}", ToSqlLiteral(yachtID)));
                com.Add(string.Format("UPDATE [Y_Room] set IsBase=1 where yRID={0}", ToSqlLiteral(yRID)));
            }
            return DA.ExecuteCommand(com);

        }
        /// <summary>
        /// Null becomes empty and single quotes are doubled, so ab'c becomes 'ab''c'.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
    }
}

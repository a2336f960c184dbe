/*
 * Reads and writes contact rows in S_Contact for a shop, joining S_ContactType so listings carry
 * each contact's type name. Insert and Update share one parameter builder fed from a
 * NameValueCollection.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Data.Common;
using Obrobex;

namespace ObneBex.SYS.DAL.Shop
{
    public class ContactDAL : BaseDAL
    {
        public DataTable Read(string ContactID)
        {
            // long.Parse throws on a null or non-numeric id before the query runs.
            string sql = "select * from S_Contact where ContactID="+long.Parse(ContactID);
            return DA.GetDataTable(sql);
        }
        public DataTable List(string shopID,string CTypeID)
        {
            // shopID is required and must be numeric. The join in the where clause drops contacts
            // whose CTypeID has no S_ContactType row.
            string sql = "select sc.*,sct.CTypeName from S_Contact sc,S_ContactType sct where sc.CTypeID=sct.CTypeID and shopID="+long.Parse(shopID);

            // The type filter is added only for a non-blank CTypeID, which is quoted after its
            // single quotes are doubled.
            if (!string.IsNullOrWhiteSpace(CTypeID)) { 
                sql += " and sc.CTypeID='"+CTypeID.Replace("'", "''")+"' ";
            }
            // Contacts are grouped by type, with the highest OrderID first inside each type and
            // ContactID breaking ties.
            sql += " order by sc.CTypeID,sc.OrderID desc ,ContactID";
            return DA.GetDataTable(sql);
        }

        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // Insert ignores @ContactID and Update ignores @ShopID, so an update never moves a
            // contact to another shop.
            DbParameter[] parameters = new DbParameter[]{
                        DA.CreateParameter("@ContactID","", values["ContactID"]),
                        DA.CreateParameter("@ShopID","", values["ShopID"]),
                        DA.CreateParameter("@CTypeID","", values["CTypeID"]),
                        DA.CreateParameter("@Name","", values["Name"]),
			            DA.CreateParameter("@Phone","", values["Phone"]),
                        DA.CreateParameter("@QQ","", values["QQ"]),
                        DA.CreateParameter("@OrderID","", values["OrderID"])  };
            return parameters;
        }


        public string Insert(NameValueCollection values)
        {
            string sql = "INSERT INTO [S_Contact]([ShopID],[CTypeID],[Name],[Phone],[QQ],[OrderID])VALUES(@ShopID,@CTypeID,@Name,@Phone,@QQ,@OrderID);select @@IDENTITY";
            // Returns the new ContactID, read back through select @@IDENTITY, as a string.
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString(); ;
        }

        public string Update(NameValueCollection values)
        {
            string sql = "UPDATE [S_Contact] SET CTypeID=@CTypeID,Name=@Name,Phone=@Phone,QQ=@QQ,OrderID=@OrderID WHERE [ContactID] = @ContactID;select @ContactID";
            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }

        //指定编号为ViewID的联系方式
        public int Delete(string ViewID)
        {
            string sql = "delete from [S_Contact] where ContactID=@ContactID";
            return DA.ExecuteCommand(sql, CommandType.Text, new DbParameter[] { DA.CreateParameter("@ContactID", "", ViewID) });
        }
    }
}

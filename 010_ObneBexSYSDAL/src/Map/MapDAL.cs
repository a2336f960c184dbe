/*
 * Stores map positions (longitude, WeiDegree, zoom) for tags in D_Tag_Map, keyed by tag ID, and
 * pages through M_Map entries. Read, Insert, Update, Delete and Count bind their values as
 * parameters. ListPage instead builds where text for BaseDAL's paginated procedure. Insert and
 * Update share one parameter builder fed from a NameValueCollection of form fields.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Map
{
    public class MapDAL : BaseDAL
    {
        public DataTable Read(string tagID)
        {

            // The join with D_Tag adds the tag name, so a tag that has no D_Tag row returns no map
            // row even when D_Tag_Map holds one.
            string strsql = @"SELECT m.[TagID],m.[Longitude],m.[WeiDegree],m.[Zoom],t.[tagName] FROM [D_Tag_Map] m,[D_Tag] t where m.tagID=t.tagID and m.[tagID]=@tagID";

            DbParameter[] parms ={
                                DA.CreateParameter("@tagID","",tagID)
                };
            return DA.GetDataTable(strsql, parms);
        }


        public DataSet ListPage(string pageSize, string pageIndex, string keyWord, string tagID)
        {
            var pspm = new PaginationSqlParameterModel();
            pspm.TableName = @"[M_Map] m";
            pspm.PrimaryKeyField = "";
            pspm.ReturnFieldLists = "m.[MID],m.[MName],m.[Longitude],m.[WeiDegree],m.[Zoom]";
            pspm.SortFieldLists = "m.[MID] desc";
            pspm.PageSize = pageSize;
            pspm.PageIndex = pageIndex;
            pspm.IsTotalPage = "";
            System.Text.StringBuilder sbWhere = new System.Text.StringBuilder();
            // Starting with (1=1) lets each later condition be appended with a leading and,
            // whether or not the earlier ones were added.
            sbWhere.Append("(1=1)");
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Single quotes are removed, not doubled, before the keyword is placed in the like
                // pattern; e.g. O'Hare becomes OHare.
                keyWord = keyWord.Replace("'", "");

                sbWhere.AppendFormat(" and (m.[MName] like '%{0}%')", keyWord);
            }
            if (!string.IsNullOrEmpty(tagID))
            {
                // A tag filter adds M_MToT as a second table in the comma join, and the where text
                // then links it to M_Map by MID.
                pspm.TableName += ",[M_MToT] t";
                // A purely numeric tagID is compared with =. Anything else is cut down to digits
                // and commas and used in an in list, so "3, 5x,7" becomes in(3,5,7).
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(tagID, @"^\d+$"))
                {
                    sbWhere.AppendFormat(" and (m.[MID]=t.[MID]) and (t.[TagID]={0})", tagID);
                }
                else
                {
                    sbWhere.AppendFormat(" and (m.[MID]=t.[MID]) and (t.[TagID] in({0}))", System.Text.RegularExpressions.Regex.Replace(tagID, @"[^\d,]", ""));
                }
            }

            pspm.WhereClause = sbWhere.ToString();

            return PaginationReadTable(pspm);
        }


        public string Insert(NameValueCollection values)
        {
            string strSql = @"INSERT INTO [D_Tag_Map]([tagID],[Longitude],[WeiDegree],[Zoom])VALUES(@tagID,@Longitude,@WeiDegree,@Zoom);select @tagID";

            // The batch ends with select @tagID, so the scalar returned is the tag ID that was
            // passed in, not a generated key.
            string reValue = DA.ExecuteScalar(strSql, CommandType.Text, GetDbParameter(values)).ToString();

            return reValue;
        }

        public string Update(NameValueCollection values)
        {
            // Returns @tagID just as Insert does, whether or not any row matched the update.
            string strSql = @"UPDATE [D_Tag_Map] SET [Longitude] = @Longitude,[WeiDegree] = @WeiDegree,[Zoom] = @Zoom WHERE [tagID] = @tagID;select @tagID";
            return DA.ExecuteScalar(strSql, CommandType.Text, GetDbParameter(values)).ToString();
        }

        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            DbParameter[] parms ={
                                DA.CreateParameter("@tagID","",values["tagID"]),
                                DA.CreateParameter("@Longitude","",values["Longitude"]),
                                DA.CreateParameter("@WeiDegree","",values["WeiDegree"]),
                                DA.CreateParameter("@Zoom","",values["Zoom"])
                };
            return parms;
        }



        public bool Delete(string tagID)
        {
            string strSql = "delete from [D_Tag_Map] where tagID=@tagID;";
            DbParameter[] parms ={
                                DA.CreateParameter("@tagID","",tagID)
                };
            // True when at least one row was deleted; a tag with no map row gives false.
            return DA.ExecuteCommand(strSql, parms) > 0 ? true : false;
        }

        public int Count(string tagID)
        {
            string strSql = "select count(1) from [D_Tag_Map] where tagID=@tagID;";
            DbParameter[] parms ={
                                DA.CreateParameter("@tagID","",tagID)
                };
            // Number of D_Tag_Map rows for the tag; 0 means none exists.
            return Convert.ToInt32(DA.ExecuteScalar(strSql, parms));
        }
    }
}

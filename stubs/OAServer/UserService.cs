// Stand-in for the company's OA SOAP server: the UserService operations (users, groups, resources),
// written from their callers in this project.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace OAServer
{
    static partial class Program
    {
        const string UserNs = "http://oa.example/";
        static readonly string[] UserCols = { "UserID:int", "UserName", "TrueName", "GroupID:int", "IsLock:int" };

        static void AddUserService()
        {
            Ops[UserNs + "UserReadByUNPW"] = UserReadByUNPW;
            Ops[UserNs + "UserReadByID"] = UserReadByID;
            Ops[UserNs + "ListUser"] = ListUser;
            Ops[UserNs + "IsContainResources"] = IsContainResources;
            Ops[UserNs + "UserSave"] = UserSave;
        }

        static JObject FindUser(string userID)
        {
            return Rows("users").OfType<JObject>().FirstOrDefault(u => (string)u["UserID"] == userID);
        }

        /// <summary>The user whose name and password match (no rows when none does); no password column.</summary>
        static object UserReadByUNPW(XmlElement req)
        {
            string name = Arg(req, "UserName"), pw = Arg(req, "PassWord");
            return ToTable("Users", Rows("users").Where(u => (string)u["UserName"] == name && !string.IsNullOrEmpty(pw) && (string)u["PassWord"] == pw), UserCols);
        }

        static object UserReadByID(XmlElement req)
        {
            string id = Arg(req, "UserID");
            return ToTable("Users", Rows("users").Where(u => (string)u["UserID"] == id), UserCols);
        }

        static object ListUser(XmlElement req)
        {
            return ToTable("Users", Rows("users"), UserCols);
        }

        /// <summary>True when one of the resource ids in RIDStr ("36|42") is given to the group (rToG) or
        /// to the user (rToU). An empty GroupID means the user's own group.</summary>
        static object IsContainResources(XmlElement req)
        {
            string userID = Arg(req, "UserID") ?? "", groupID = Arg(req, "GroupID") ?? "";
            if (groupID.Length == 0)
            {
                JObject u = FindUser(userID);
                groupID = u == null ? "" : (string)u["GroupID"];
            }
            var rids = new HashSet<string>((Arg(req, "RIDStr") ?? "").Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries));
            return Rows("rToG").Any(r => rids.Contains((string)r["RID"]) && (string)r["GroupID"] == groupID)
                || Rows("rToU").Any(r => rids.Contains((string)r["RID"]) && (string)r["UserID"] == userID);
        }

        /// <summary>Saves the rows of userTable: a deleted row removes the user, a row whose UserID is empty
        /// or 0 adds one (name and password needed), any other row updates the columns it carries (an empty
        /// PassWord keeps the old one). Returns "True" or the reason.</summary>
        static object UserSave(XmlElement req)
        {
            DataTable dt = ArgTable(req, "userTable");
            if (dt == null || dt.Rows.Count == 0) return "没有要保存的用户";
            JArray users = Rows("users");
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    JObject old = FindUser(Convert.ToString(dr["UserID", DataRowVersion.Original]));
                    if (old == null) return "用户不存在";
                    old.Remove();
                    continue;
                }
                string id = dt.Columns.Contains("UserID") ? Convert.ToString(dr["UserID"]) : "";
                JObject u;
                if (id == "" || id == "0")
                {
                    if (!dt.Columns.Contains("UserName") || Convert.ToString(dr["UserName"]).Trim() == "") return "用户名不能为空";
                    if (!dt.Columns.Contains("PassWord") || Convert.ToString(dr["PassWord"]) == "") return "密码不能为空";
                    u = new JObject { ["UserID"] = users.Select(x => (int)x["UserID"]).DefaultIfEmpty(0).Max() + 1, ["IsLock"] = 0 };
                }
                else if ((u = FindUser(id)) == null) return "用户不存在";
                foreach (DataColumn c in dt.Columns)
                {
                    string v = Convert.ToString(dr[c]);
                    if (c.ColumnName == "UserID" || (c.ColumnName == "PassWord" && v == "")) continue;
                    if (c.ColumnName == "UserName")
                    {
                        v = v.Trim();
                        if (v == "") return "用户名不能为空";
                        if (users.Any(x => x != u && (string)x["UserName"] == v)) return "用户名已存在";
                    }
                    int n;
                    u[c.ColumnName] = c.ColumnName == "GroupID" || c.ColumnName == "IsLock" ? (JToken)(int.TryParse(v, out n) ? n : 0) : v;
                }
                if (u.Parent == null) users.Add(u);
            }
            Save();
            return "True";
        }
    }
}

// Stand-in for the company's OA SOAP server: the ClientService operations (clients with mobile, member
// password and profile; certificate types), written from their callers in this project.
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
        static readonly string[] ClientCols = { "ClientID:int", "Mobile", "MemberPW", "name", "sex", "birthDay", "CardID", "CardTxt", "Phone", "Fax",
            "QQ", "Email", "MSN", "Address", "PostCode", "GroupID", "StatID", "UserGroupID" };

        static void AddClientService()
        {
            Ops[OpNs + "ReadByMobile"] = r => Clients(c => (Arg(r, "mobile") ?? "") != "" && (string)c["Mobile"] == Arg(r, "mobile"));
            Ops[OpNs + "ReadClient"] = r => Clients(c => (string)c["ClientID"] == Arg(r, "clientID"));
            Ops[OpNs + "ReadClientByBsnID"] = r => Clients(c => Orders(Arg(r, "bsnID")).Any(o => (string)o["ClientID"] == (string)c["ClientID"]));
            Ops[OpNs + "UpdateUser"] = UpdateUser;
            Ops[OpNs + "SaveUpdate"] = SaveUpdate;
            Ops[OpNs + "ListCardType"] = r => ToTable("CardType", Rows("cardTypes"), "CardID:int", "CardName");
        }

        static DataTable Clients(Func<JToken, bool> which)
        {
            return ToTable("Client", Rows("clients").Where(which), ClientCols);
        }

        static JObject FindClient(string clientID)
        {
            return Rows("clients").OfType<JObject>().FirstOrDefault(c => (string)c["ClientID"] == clientID);
        }

        /// <summary>Writes the row's columns (ClientID aside) to the client, a new one when client is null.
        /// Returns the reason when the mobile belongs to another client, else null.</summary>
        static string ApplyClient(ref JObject client, DataRow dr)
        {
            JObject self = client;
            if (dr.Table.Columns.Contains("Mobile") && Convert.ToString(dr["Mobile"]) != ""
                && Rows("clients").Any(c => c != self && (string)c["Mobile"] == Convert.ToString(dr["Mobile"]))) return "手机号已存在";
            if (client == null)
            {
                client = new JObject { ["ClientID"] = NextID("clients", "ClientID"), ["MemberPW"] = "" };
                Rows("clients").Add(client);
            }
            foreach (DataColumn c in dr.Table.Columns)
                if (c.ColumnName != "ClientID") client[c.ColumnName] = Convert.ToString(dr[c]);
            return null;
        }

        /// <summary>Adds a client (ClientID empty or 0) or changes one; returns the ClientID or the reason.</summary>
        static object UpdateUser(XmlElement req)
        {
            DataTable dt = ArgTable(req, "infoData");
            if (dt == null || dt.Rows.Count == 0) return "没有客户数据";
            string id = Arg(req, "ClientID") ?? "";
            JObject client = null;
            if (id != "" && id != "0" && (client = FindClient(id)) == null) return "客户不存在";
            string err = ApplyClient(ref client, dt.Rows[0]);
            if (err != null) return err;
            client["FromID"] = Arg(req, "FromID");
            client["InterfaceID"] = Arg(req, "InterfaceID");
            Save();
            return (string)client["ClientID"];
        }

        /// <summary>Saves the client named by ClientID (or the row's ClientID), a new one when that is empty
        /// or 0; answers the result and the ClientID.</summary>
        static object SaveUpdate(XmlElement req)
        {
            DataTable dt = ArgTable(req, "infoDT");
            string id = Arg(req, "ClientID") ?? "";
            if (id == "" && dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("ClientID")) id = Convert.ToString(dt.Rows[0]["ClientID"]);
            JObject client = id == "" || id == "0" ? null : FindClient(id);
            bool ok = dt != null && dt.Rows.Count > 0 && (client != null || id == "" || id == "0") && ApplyClient(ref client, dt.Rows[0]) == null;
            if (ok) Save();
            return new[] { new KeyValuePair<string, object>("SaveUpdateResult", ok), new KeyValuePair<string, object>("ClientID", ok ? (string)client["ClientID"] : id) };
        }
    }
}

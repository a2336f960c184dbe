// Stand-in for the company's OA SOAP server: the BusinessService operations (orders with their 16-digit
// BsnID, totals and payments, contracts, visitor name lists, prepaid cards), written from their callers
// in this project.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace OAServer
{
    static partial class Program
    {
        const string OpNs = "http://oa.example/";
        static readonly string[] OrderCols = { "BsnID", "ClientID", "BSortID", "Product", "ProductID", "CName", "CPhone", "PeopleNum",
            "ChildNum", "InfantNum", "NumRoom", "StartOff", "DaysNum", "Remarks", "TotalMoney:dec", "ShouldPay:dec", "ClientRemark", "AddDate", "IsDelete:int" };
        static readonly string[] NameCols = { "Name", "Sex", "CardID", "CardTxt", "Mobile" };

        static void AddBusinessService()
        {
            Ops[OpNs + "AddBusinessByTable"] = AddBusinessByTable;
            Ops[OpNs + "Read"] = r => ToTable("Business", Orders(Arg(r, "bsnID")).Select(WithShouldPay), OrderCols);
            Ops[OpNs + "SetBusinessDelete"] = r => OrderOp(r, o => o["IsDelete"] = 1);
            Ops[OpNs + "SetClientRemark"] = r => OrderOp(r, o => o["ClientRemark"] = Arg(r, "clientRemark"));
            Ops[OpNs + "BusinessSave"] = BusinessSave;
            Ops[OpNs + "BusinesstListPage"] = BusinesstListPage;
            Ops[OpNs + "InsertPayRecord"] = InsertPayRecord;
            Ops[OpNs + "ListContract"] = r => ToTable("Contract", Rows("contracts").Where(c => (string)c["BsnID"] == Arg(r, "bsnID")),
                "ContractID:int", "BsnID", "Title", "Content", "IsAgree:int", "AgreeInfo", "AgreeDate");
            Ops[OpNs + "AgreeContract"] = AgreeContract;
            Ops[OpNs + "ListName"] = r => ToTable("NameList", Rows("names").Where(n => (string)n["BsnID"] == Arg(r, "bsnID")), NameCols);
            Ops[OpNs + "SaveName"] = SaveName;
            Ops[OpNs + "CardListPage"] = r => ToTable("Card", Rows("cards").Where(c => (string)c["ClientID"] == Arg(r, "clientID")
                && ((Arg(r, "groupID") ?? "") == "" || (string)c["GroupID"] == Arg(r, "groupID"))), "CardID", "Balance:dec");
            Ops[OpNs + "ReadCardAll"] = ReadCardAll;
            Ops[OpNs + "CardOnlinePay"] = CardOnlinePay;
            Ops[OpNs + "SetNewCardPW"] = SetNewCardPW;
        }

        static IEnumerable<JObject> Orders(string bsnID)
        {
            return Rows("orders").OfType<JObject>().Where(o => (string)o["BsnID"] == bsnID);
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>The order with ShouldPay = TotalMoney less what its payments brought in.</summary>
        static JObject WithShouldPay(JObject o)
        {
            var r = (JObject)o.DeepClone();
            r["ShouldPay"] = (decimal)o["TotalMoney"] - Rows("payments").Where(p => (string)p["BsnID"] == (string)o["BsnID"]).Sum(p => (decimal)p["Amount"]);
            return r;
        }

        /// <summary>Changes the order named by bsnID: "True" or the reason.</summary>
        static object OrderOp(XmlElement req, Action<JObject> change)
        {
            JObject o = Orders(Arg(req, "bsnID")).FirstOrDefault();
            if (o == null) return "订单不存在";
            change(o);
            Save();
            return "True";
        }

        /// <summary>Makes an order from the first row of businessInfo (every column kept; Amount is the total).
        /// The order goes to the client whose mobile is CPhone, a new client when none has it, and gets a
        /// contract to sign. Returns the 16-digit BsnID (date + sequence) or the reason.</summary>
        static object AddBusinessByTable(XmlElement req)
        {
            DataTable dt = ArgTable(req, "businessInfo");
            if (dt == null || dt.Rows.Count == 0) return "没有订单数据";
            DataRow dr = dt.Rows[0];
            Func<string, string> f = c => dt.Columns.Contains(c) ? Convert.ToString(dr[c]).Trim() : "";
            if (f("CName") == "") return "联系人不能为空";
            if (f("CPhone") == "") return "联系电话不能为空";
            decimal total;
            decimal.TryParse(f("Amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out total);

            JObject client = Rows("clients").OfType<JObject>().FirstOrDefault(c => (string)c["Mobile"] == f("CPhone"));
            if (client == null)
            {
                client = new JObject { ["ClientID"] = NextID("clients", "ClientID"), ["Mobile"] = f("CPhone"), ["name"] = f("CName"), ["MemberPW"] = "" };
                Rows("clients").Add(client);
            }
            JArray orders = Rows("orders");
            var o = new JObject();
            foreach (DataColumn c in dt.Columns) o[c.ColumnName] = f(c.ColumnName);
            o["BsnID"] = DateTime.Now.ToString("yyyyMMdd") + (orders.Count + 1).ToString("D8");
            o["ClientID"] = (string)client["ClientID"];
            o["TotalMoney"] = total;
            o["AddDate"] = Now();
            o["IsDelete"] = 0;
            orders.Add(o);
            Rows("contracts").Add(new JObject
            {
                ["ContractID"] = NextID("contracts", "ContractID"), ["BsnID"] = o["BsnID"], ["Title"] = f("Product") + " 旅游合同",
                ["Content"] = string.Format("旅游者：{0}（{1}）；产品：{2}；出发日期：{3}；人数：{4}；团款：{5}元。", f("CName"), f("CPhone"), f("Product"), f("StartOff"), f("PeopleNum"), total),
                ["IsAgree"] = 0, ["AgreeInfo"] = "", ["AgreeDate"] = ""
            });
            Save();
            return (string)o["BsnID"];
        }

        static int NextID(string rows, string key)
        {
            return Rows(rows).Select(x => (int)x[key]).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>Gives the order to the client (a guest's order to the member who logs in).</summary>
        static object BusinessSave(XmlElement req)
        {
            string clientID = Arg(req, "clientID");
            if (!Rows("clients").Any(c => (string)c["ClientID"] == clientID)) return "客户不存在";
            return OrderOp(req, o => o["ClientID"] = clientID);
        }

        /// <summary>The client's orders not deleted, newest first: table 0 the page and record count, table 1 the page.</summary>
        static object BusinesstListPage(XmlElement req)
        {
            int index, size;
            if (!int.TryParse(Arg(req, "pageIndex"), out index) || index < 1) index = 1;
            if (!int.TryParse(Arg(req, "pageSize"), out size) || size < 1) size = 20;
            var list = Rows("orders").OfType<JObject>().Where(o => (string)o["ClientID"] == Arg(req, "clientID") && (int)o["IsDelete"] == 0)
                .OrderByDescending(o => (string)o["BsnID"]).ToList();
            var ds = new DataSet("BusinessList");
            ds.Tables.Add(ToTable("Page", new[] { new JObject { ["PageIndex"] = index, ["RecordCount"] = list.Count } }, "PageIndex:int", "RecordCount:int"));
            ds.Tables.Add(ToTable("Business", list.Skip((index - 1) * size).Take(size).Select(WithShouldPay), OrderCols));
            return ds;
        }

        /// <summary>Records a payment of the order; the same pay id of the same account counts once.</summary>
        static object InsertPayRecord(XmlElement req)
        {
            string bsnID = Arg(req, "bsnID"), accountID = Arg(req, "accountID"), payID = Arg(req, "payID");
            decimal amount = decimal.Parse(Arg(req, "amount"), CultureInfo.InvariantCulture);
            if (!Orders(bsnID).Any()) return "订单不存在";
            if (amount <= 0) return "支付金额错误";
            if (Rows("payments").Any(p => (string)p["AccountID"] == accountID && (string)p["PayID"] == payID)) return "支付记录已存在";
            AddPayment(accountID, payID, int.Parse(Arg(req, "payType")), bsnID, amount);
            Save();
            return "True";
        }

        static void AddPayment(string accountID, string payID, int payType, string bsnID, decimal amount)
        {
            Rows("payments").Add(new JObject { ["AccountID"] = accountID, ["PayID"] = payID, ["PayType"] = payType, ["BsnID"] = bsnID, ["Amount"] = amount, ["PayDate"] = Now() });
        }

        static object AgreeContract(XmlElement req)
        {
            var list = Rows("contracts").Where(c => (string)c["BsnID"] == Arg(req, "bsnID")).ToList();
            if (list.Count == 0) return "合同不存在";
            foreach (JToken c in list)
            {
                c["IsAgree"] = 1;
                c["AgreeInfo"] = Arg(req, "clientInfo");
                c["AgreeDate"] = Now();
            }
            Save();
            return "True";
        }

        /// <summary>nameDT is one row whose cells hold the visitors' values joined by commas, plus bsnid;
        /// the order's list is replaced by one row per visitor.</summary>
        static object SaveName(XmlElement req)
        {
            DataTable dt = ArgTable(req, "nameDT");
            if (dt == null || dt.Rows.Count == 0 || !dt.Columns.Contains("bsnid")) return "没有名单数据";
            string bsnID = Convert.ToString(dt.Rows[0]["bsnid"]);
            if (!Orders(bsnID).Any()) return "订单不存在";
            var cols = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "bsnid")
                .ToDictionary(c => c.ColumnName, c => Convert.ToString(dt.Rows[0][c]).Split(','));
            JArray names = Rows("names");
            foreach (JToken n in names.Where(n => (string)n["BsnID"] == bsnID).ToList()) n.Remove();
            for (int i = 0; i < cols.Values.Select(v => v.Length).DefaultIfEmpty(0).Max(); i++)
            {
                var n = new JObject { ["BsnID"] = bsnID };
                foreach (var c in cols) n[c.Key] = i < c.Value.Length ? c.Value[i].Trim() : "";
                if (cols.Keys.Any(k => (string)n[k] != "")) names.Add(n);
            }
            Save();
            return "True";
        }

        static JObject Card(XmlElement req)
        {
            return Rows("cards").OfType<JObject>().FirstOrDefault(c => (string)c["CardID"] == Arg(req, "cardID") && (string)c["CardPW"] == Arg(req, "cardPW"));
        }

        /// <summary>The card (table Card) and its records (table CardRecord); no result when the number or
        /// password is wrong.</summary>
        static object ReadCardAll(XmlElement req)
        {
            JObject card = Card(req);
            if (card == null) return null;
            var ds = new DataSet("CardAll");
            ds.Tables.Add(ToTable("Card", new[] { card }, "CardID", "Balance:dec", "ClientID"));
            ds.Tables.Add(ToTable("CardRecord", Rows("cardRecords").Where(r => (string)r["CardID"] == (string)card["CardID"]), "BsnID", "Amount:dec", "Balance:dec", "AddDate", "Remark"));
            return ds;
        }

        /// <summary>Pays the order from the card's balance: the card record and the order's payment.</summary>
        static object CardOnlinePay(XmlElement req)
        {
            JObject card = Card(req);
            if (card == null) return "卡号或密码错误";
            string bsnID = Arg(req, "bsnID");
            if (!Orders(bsnID).Any()) return "订单不存在";
            decimal amount;
            if (!decimal.TryParse(Arg(req, "amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0) return "支付金额错误";
            if (amount > (decimal)card["Balance"]) return "卡余额不足";
            card["Balance"] = (decimal)card["Balance"] - amount;
            Rows("cardRecords").Add(new JObject { ["CardID"] = card["CardID"], ["BsnID"] = bsnID, ["Amount"] = -amount, ["Balance"] = card["Balance"], ["AddDate"] = Now(), ["Remark"] = "订单支付" });
            AddPayment((string)card["CardID"], "CARD" + Rows("cardRecords").Count, 0, bsnID, amount);
            Save();
            return "True";
        }

        static object SetNewCardPW(XmlElement req)
        {
            JObject card = Card(req);
            if (card == null) return "卡号或密码错误";
            if (string.IsNullOrEmpty(Arg(req, "newCardPW"))) return "新密码不能为空";
            card["CardPW"] = Arg(req, "newCardPW");
            Save();
            return "True";
        }
    }
}

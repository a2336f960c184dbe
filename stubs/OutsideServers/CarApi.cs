// Stand-in for the car rental JSON API (http GET /mob/car/*.htm), written from its callers in this project
// (005 Car/*: QueryParameters, Address, AlamoBLL). Answers {"status":"1","val":...} in the shapes those classes
// parse, or another status code of the API's list (-1 missing parameter, -5 bad parameter, -11/-12 token,
// -42 search data expired). Conditions, locations, cars and equipment come from car-data.json; searches are
// priced from the days booked and kept as batches that chooseCar and orderCar refer to.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace OutsideServers
{
    static partial class Program
    {
        static JObject carData;
        static readonly Dictionary<string, JObject> batches = new Dictionary<string, JObject>();
        static int bookingSeq = 100000, refSeq;

        class ApiError : Exception { public ApiError(string status) : base(status) { } }

        static void CarApi(HttpListenerContext ctx)
        {
            if (carData == null) carData = Load("car-data.json");
            NameValueCollection q = ctx.Request.QueryString;
            string op = ctx.Request.Url.AbsolutePath.ToLowerInvariant();
            var result = new JObject();
            try
            {
                if (op != "/mob/car/condlist.htm")
                {
                    Need(q, "token");
                    if (!carData["tokens"].Any(t => (string)t == q["token"])) throw new ApiError("-12");
                }
                JToken val;
                switch (op)
                {
                    case "/mob/car/condlist.htm": val = CondList(); break;
                    case "/mob/car/loclist.htm": val = LocList(q); break;
                    case "/mob/car/searchcar.htm": val = SearchCar(q); break;
                    case "/mob/car/choosecar.htm": val = ChooseCar(q); break;
                    case "/mob/car/ordercar.htm": val = OrderCar(q); break;
                    default: Reply(ctx, 404, "text/plain", "not found"); return;
                }
                result["status"] = "1";
                result["val"] = val;
            }
            catch (ApiError e) { result["status"] = e.Message; }
            Reply(ctx, 200, "application/json; charset=utf-8", result.ToString(Newtonsoft.Json.Formatting.None));
        }

        static void Need(NameValueCollection q, params string[] names)
        {
            if (names.Any(n => string.IsNullOrWhiteSpace(q[n]))) throw new ApiError(names.Contains("token") && string.IsNullOrWhiteSpace(q["token"]) ? "-11" : "-1");
        }

        static JObject CondList()
        {
            var val = new JObject();
            foreach (string name in new[] { "country", "area", "pickTime", "age", "desc", "package" }) val[name] = carData[name];
            return val;
        }

        static JArray LocList(NameValueCollection q)
        {
            Need(q, "country", "area");
            return new JArray(carData["location"].Where(l => (string)l["cnty"] == q["country"] && (string)l["area"] == q["area"]));
        }

        static JToken Loc(string country, string code)
        {
            JToken loc = carData["location"].FirstOrDefault(l => (string)l["cnty"] == country && (string)l["code"] == code);
            if (loc == null) throw new ApiError("-5");
            return loc;
        }

        static DateTime When(string date, string time)
        {
            DateTime d;
            if (!DateTime.TryParse((date + " " + time).Trim(), out d)) throw new ApiError("-5");
            return d;
        }

        /// <summary>Cars of the country the driver is old enough for, priced days x (day rate + package day fee).</summary>
        static JObject SearchCar(NameValueCollection q)
        {
            Need(q, "country", "pickup_address", "pickupdate", "dropoff_address", "dropoffdate");
            string country = q["country"];
            Loc(country, q["pickup_address"]);
            Loc(country, q["dropoff_address"]);
            DateTime from = When(q["pickupdate"], q["pickuptime"]), to = When(q["dropoffdate"], q["dropofftime"]);
            int days = (int)Math.Ceiling((to - from).TotalDays);
            if (days < 1 || from < DateTime.Today) throw new ApiError("-5");
            string typeName = string.IsNullOrWhiteSpace(q["typeName"]) ? "预付" : q["typeName"];
            JToken package = carData["package"].FirstOrDefault(p => (string)p["sCountry"] == country && (string)p["sVal"] == typeName
                && (string.IsNullOrWhiteSpace(q["contractName"]) || (string)p["sTxt"] == q["contractName"]));
            if (package == null) throw new ApiError("-5");
            int age;
            int.TryParse(q["driverAge"], out age);
            var cars = new JArray();
            foreach (JToken c in carData["car"].Where(c => (string)c["country"] == country && (age == 0 || age >= (int)c["minAge"])))
            {
                cars.Add(new JObject
                {
                    ["carid"] = c["carid"], ["pic"] = c["pic"], ["name"] = c["name"], ["desc"] = c["desc"], ["currency"] = c["currency"],
                    ["price"] = (days * ((int)c["day"] + (int)package["dayFee"])).ToString(),
                    ["agent_price"] = (days * ((int)c["agentDay"] + (int)package["dayFee"])).ToString()
                });
            }
            string batchid = Guid.NewGuid().ToString("N");
            batches[batchid] = new JObject
            {
                ["country"] = country, ["pickup"] = q["pickup_address"], ["dropoff"] = q["dropoff_address"], ["from"] = from, ["to"] = to,
                ["days"] = days, ["package"] = package, ["cars"] = cars
            };
            return new JObject { ["batchid"] = batchid, ["car"] = cars };
        }

        /// <summary>The batch and car a choose/order request names; the addresses must be the searched ones.</summary>
        static JObject Chosen(NameValueCollection q, out JObject batch)
        {
            Need(q, "batchid", "id", "pickup_address", "dropoff_address");
            if (!batches.TryGetValue(q["batchid"], out batch)) throw new ApiError("-42");
            if ((string)batch["pickup"] != q["pickup_address"] || (string)batch["dropoff"] != q["dropoff_address"]) throw new ApiError("-5");
            JObject car = batch["cars"].OfType<JObject>().FirstOrDefault(c => (string)c["carid"] == q["id"]);
            if (car == null) throw new ApiError("-5");
            return car;
        }

        static JObject Info(string title, string desc, IEnumerable<JObject> data)
        {
            return new JObject { ["title"] = title, ["desc"] = desc, ["data"] = new JArray(data) };
        }

        static JObject ChooseCar(NameValueCollection q)
        {
            JObject batch;
            JObject car = Chosen(q, out batch);
            string country = (string)batch["country"];
            JToken pick = Loc(country, (string)batch["pickup"]), drop = Loc(country, (string)batch["dropoff"]);
            return new JObject
            {
                ["info1"] = Info((string)batch["package"]["sTxt"] + "包含", "", ((string)batch["package"]["contents"]).Split('|').Select(s => new JObject { ["sTxt"] = s })),
                ["info2"] = Info("可选设备", "设备费用到店支付", carData["equip"].Where(e => (string)e["sCountry"] == country)
                    .Select(e => new JObject { ["sVal"] = e["sVal"], ["sTxt"] = e["sTxt"], ["sParam"] = "equipId" })),
                ["info3"] = Info((string)car["name"] + " " + (int)batch["days"] + "天 " + car["currency"] + " " + car["price"], "", new[]
                {
                    new JObject { ["sTxt"] = "取车：" + pick["name"] + " " + pick["addr"] + " " + ((DateTime)batch["from"]).ToString("yyyy-MM-dd HH:mm") },
                    new JObject { ["sTxt"] = "还车：" + drop["name"] + " " + drop["addr"] + " " + ((DateTime)batch["to"]).ToString("yyyy-MM-dd HH:mm") }
                })
            };
        }

        /// <summary>Books the chosen car: refNum is "C" and 14 digits; the batch is used up.</summary>
        static JObject OrderCar(NameValueCollection q)
        {
            JObject batch;
            JObject car = Chosen(q, out batch);
            Need(q, "sname", "lname", "email", "age");
            JToken model = carData["car"].First(c => (string)c["carid"] == (string)car["carid"]);
            int age;
            if (!int.TryParse(q["age"], out age) || age < (int)model["minAge"] || !q["email"].Contains("@")) throw new ApiError("-5");
            string[] equip = (q["equipId"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (equip.Any(id => !carData["equip"].Any(e => (string)e["sCountry"] == (string)batch["country"] && (string)e["sVal"] == id))) throw new ApiError("-5");
            batches.Remove(q["batchid"]);
            refSeq = (refSeq + 1) % 100;
            return new JObject
            {
                ["refNum"] = "C" + DateTime.Now.ToString("yyMMddHHmmss") + refSeq.ToString("00"),
                ["bookingId"] = (++bookingSeq).ToString(),
                ["price"] = car["price"], ["currency"] = car["currency"], ["equipId"] = string.Join(",", equip)
            };
        }
    }
}

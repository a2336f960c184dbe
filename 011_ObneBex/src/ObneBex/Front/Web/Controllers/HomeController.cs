/*
 * Serves a shop's front pages. Each action first loads the shop view model and returns an empty
 * result when no shop entity is resolved. Index picks a page from the view name, and Navigation
 * validates tag filters taken from the URL. ICO streams the shop's icon file, and TongJi forwards
 * a tracking hit to the analysis layer.
 */
using System;
using System.Web.Mvc;
using Obrobex.Function;
using ObneBex.Front.COM;

namespace ObneBex.Front.Web.Controllers
{
    public class HomeController : BaseCtl
    {
        [CompressFilter]
        public ActionResult Index(string view)
        {
            // Every action starts with this check; returning null leaves the response body empty
            // instead of rendering a page.
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
            {
                return null;
            }
            // The name is compared in lower case, but its original spelling is what reaches
            // ViewData and the view lookup at the end.
            if (view.ToLower() == "index")
            {
                ViewData["menushow"] = true;
                ViewData["toolsmenu"] = "index";
            }
            else
            {
                if (view.ToLower() == "zhuti")
                {
                    // zhuti never renders here: it sends a permanent redirect to the shop's ZhuTi
                    // address and ends with no result.
                    GoUrl301(model.ShopUrl.ZhuTi());
                    return null;
                }
                if (view.ToLower() == "pay")
                {
                    string bsnID = RequestParameter.QueryString("bsnID");
                    if (string.IsNullOrEmpty(bsnID))
                    {
                        // Without a bsnID the action's own default view is shown instead of
                        // OrderPay.
                        return View(model);
                    }
                    ViewData["bsnID"] = bsnID;
                    return View("OrderPay", model);
                }
                if (view.ToLower() == "seller")
                {
                    ViewData["toolsmenu"] = "seller";
                }
            }
            ViewData["view"] = view;
            return View(view, model);
        }

        [CompressFilter]
        public ActionResult Navigation(string parameter)
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
            {
                return null;
            }
            TagEntity jingDianTag = null;
            TagEntity zhuTiTag = null;
            if (!string.IsNullOrWhiteSpace(parameter))
            {
                // Each dash-separated name must resolve to a tag, and at most one tag of kind 7
                // and one tag of any other kind are allowed. For example, a-b with a of kind 7
                // fills both slots, while two names of non-7 kinds give the 404 page.
                string[] tagNames = parameter.ToLower().Split('-');
                foreach (string tagName in tagNames)
                {
                    TagEntity tag = TagEntity.Get(tagName);
                    if (tag == null)
                    {
                        // The cast to object selects the model overload, so "404" is passed as the
                        // model of the default view and is not used as a view name.
                        return View((object)"404");
                    }
                    if (tag.TFID == 7)
                    {
                        if (zhuTiTag == null)
                        {
                            zhuTiTag = tag;
                        }
                        else
                        {
                            return View((object)"404");
                        }
                    }
                    else
                    {
                        if (jingDianTag == null)
                        {
                            jingDianTag = tag;
                        }
                        else
                        {
                            return View((object)"404");
                        }
                    }
                }
            }
            // A slot stays null when the URL gave no tag of that kind, so the view has to accept
            // nulls.
            ViewBag.jingDianTagEntity = jingDianTag;
            ViewBag.zhuTiTagEntity = zhuTiTag;
            return View(model);
        }

        public ActionResult NoFind404()
        {
            return View404("");
        }

        public ActionResult ICO()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
            {
                return null;
            }
            if (System.IO.File.Exists(model.ShopEntity.ICOUrl))
            {
                // The icon is written straight into the response, which is why null is returned in
                // place of a view.
                Response.ContentType = "image/x-icon";
                Response.WriteFile(model.ShopEntity.ICOUrl);
            }
            return null;
        }

        [CompressFilter]
        public ActionResult TongJi()
        {
            ViewModel model = GetModel();
            if (model.ShopEntity == null)
            {
                return null;
            }
            // Single quotes are stripped from all three values before they reach the analysis
            // layer, and missing values default to empty strings.
            string typeCode = RequestParameter.QueryString("typeCode", "").Replace("'", "");
            string categoryCode = RequestParameter.QueryString("categoryCode", "").Replace("'", "");
            string id = RequestParameter.QueryString("id", "").Replace("'", "");
            model.serviceBLL.AnalysisBLL.TongJi(GetClientID(), typeCode, categoryCode, id);
            return null;
        }
    }
}

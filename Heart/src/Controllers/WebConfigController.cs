/*
 * Shows and saves the site configuration record. Index loads the record from WebConfigService.
 * Update builds a WebConfig from the posted fields, with Id choosing the record, passes it to
 * UpdateConfig, and returns to Index.
 */
using System;
using System.Web;
using System.Web.Mvc;
using EntityModel;
using Services;
using Common;

namespace Heart.Controllers
{
    public class WebConfigController : Controller
    {
        //
        // GET: /WebConfig/

        WebConfigService webConfigService = new WebConfigService();

        public ActionResult Index()
        {
            WebConfig model = webConfigService.GetModel();
            return View(model);
        }


        [HttpPost]
        public ActionResult Update(FormCollection collection)
        {
            WebConfig config = new WebConfig();
            config.Tel = WebBase.GetForm("Tel");
            config.Name = WebBase.GetForm("Name");
            config.StatisticsTool = WebBase.GetForm("StatisticsTool");
            config.KeyWord = WebBase.GetForm("KeyWord");
            config.Description = WebBase.GetForm("Description");
            config.Address = WebBase.GetForm("Address");
            config.Email = WebBase.GetForm("Email");
            config.Id = WebBase.GetFormInt("Id");
            config.Icp = WebBase.GetForm("Icp");
            webConfigService.UpdateConfig(config);
            return RedirectToAction("Index");
        }
    }
}

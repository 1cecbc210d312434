/*
 * Member pages: Index and Register only render views. The Register post sends MemberService the
 * form's Email and the WebBase.Encode result of PassWord, not the typed text, then redirects to
 * Index.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Common;
using Services;

namespace Heart.Controllers
{
    public class MemberController : Controller
    {
        private MemberService memberService = new MemberService();

        //
        // GET: /Member/

        public ActionResult Index()
        {
            return View();
        }

        //
        // GET: /Member/Register

        public ActionResult Register()
        {
            return View();
        }

        //
        // POST: /Member/Register

        [HttpPost]
        public ActionResult Register(FormCollection collection)
        {
            memberService.Register(WebBase.GetForm("Email"), WebBase.Encode(WebBase.GetForm("PassWord")));
            return RedirectToAction("Index");
        }
    }
}

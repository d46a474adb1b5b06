/*
 * Site-wide master page. Page_Load shows either the registration link or the logged-in user's name
 * and profile link, depending on whether a membership user exists for the current identity. The
 * admin link appears only for the user named admin. Before rendering, it prefixes every page title
 * with "NorleRio | ", and while the header menu binds it marks the item matching the current site
 * map node as selected.
 */
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace NorleRio
{
    public class MasterPage : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder head;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected HyperLink HyperLinkAdmin;
        protected HyperLink HyperLinkRegUser;
        protected HyperLink HyperLinkUserProfile;
        protected LoginName LoginNameLoginName;
        protected LoginStatus LoginStatus1;
        protected Menu MenuHeader;
        protected SiteMapDataSource SiteMapDataSourceMenuHeader;
        protected ContentPlaceHolder ContentPlaceHolder1;

        /// <summary>
        /// Runs after the content page has set its own title, so for example "Akce" becomes
        /// "NorleRio | Akce".
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            this.Page.Header.Title = "NorleRio | " + this.Page.Header.Title;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string userName = HttpContext.Current.User.Identity.Name;

            // Membership.GetUser returns null when no user with this name exists, which selects
            // the anonymous layout below.
            MembershipUser usernameMembership = Membership.GetUser(userName);
            if (usernameMembership != null)
            {
                LoginNameLoginName.Visible = true;
                HyperLinkRegUser.Visible = false;
                HyperLinkUserProfile.Visible = true;
                // Appends the name to the link, e.g. a link to Profile.aspx becomes
                // Profile.aspx?User=jan.
                HyperLinkUserProfile.NavigateUrl += "?User=" + userName;

                // CompareTo is case-sensitive, so only the exact user name admin reveals the admin
                // link.
                if (usernameMembership.UserName.CompareTo("admin") == 0)
                {
                    HyperLinkAdmin.Visible = true;
                }
            }
            else
            {
                LoginNameLoginName.Visible = false;
                HyperLinkRegUser.Visible = true;
                HyperLinkUserProfile.Visible = false;
            }
        }
        protected void MenuHeader_MenuItemDataBound(object sender, MenuEventArgs e)
        {
            if (SiteMap.CurrentNode != null)
            {
                // Marks the menu item whose text equals the current node's title; with no current
                // node (a page missing from the site map) nothing is selected.
                if (e.Item.Text == SiteMap.CurrentNode.Title)
                {
                    e.Item.Selected = true;
                }
            }
        }
    }
}

/*
 * Checks that the home page, seen by an anonymous visitor, shows a new user's avatar, club,
 * profile link and gallery photo in their own sections. The test uploads an avatar and a photo and
 * registers a club first, then cuts the page into sections with Between so each link is looked for
 * in the right one.
 */
namespace NorleRio.Tests;

public class HomeTests
{
    [Fact]
    public void Home_ShowsUsersWithAvatarsLastClubsLastUsersAndLastPhotos()
    {
        string name = Browser.NewName("home"), club = "Klub " + name, change = "User/UserProfileChange.aspx?User=" + name;
        var b = Browser.Registered(name);
        b.Get(change).Submit("ButtonSendPhoto", ("FileUploadNewAvatar", new Upload("a.png", Browser.Png(), "image/png")));
        b.Get(change).Click("LinkButtonPhotoGalleryAddPhoto").Submit("ButtonLoadNewFoto", ("FileUploadNewFoto", new Upload("f.png", Browser.Png(), "image/png")));
        b.Get("Registration/RegCT.aspx").Submit("btnReg", ("textBoxNameCTProfile", club));

        string home = new Browser().Get("Default.aspx").Html;
        Assert.Contains("href=\"/Catalog.aspx\"", home);
        Assert.Contains("images/avatars/" + name + "/" + name + ".png", Between(home, "UpdatePanel1\">", "</div>"));
        Assert.Contains("ClubTeam/Profile.aspx?CTProfile=" + club, Between(home, "Nové kluby a týmy", "Noví uživatelé"));
        Assert.Contains("UserProfile.aspx?User=" + name, Between(home, "Noví uživatelé", "Poslední akce"));
        // Gallery photos are saved under a GUID file name.
        Assert.Matches("images/photos/" + name + "/[0-9a-f-]{36}\\.png", Between(home, "Poslední fotografie", "</ul>"));
    }

    static string Between(string html, string from, string to)
    {
        // Returns the text from the start of from up to, not including, the first to after it:
        // Between("x<b>y</b>", "<b>", "</b>") gives "<b>y". A missing from makes start -1 and
        // IndexOf throws; a missing to makes Substring throw.
        int start = html.IndexOf(from);
        return html.Substring(start, html.IndexOf(to, start) - start);
    }
}

/*
 * Drives the user profile pages end to end through the Browser helper. Each test registers a fresh
 * user from Browser.NewName, then gets or posts to UserProfile.aspx and UserProfileChange.aspx and
 * asserts on the returned HTML or the final URL. Because every name is new, the tests share no
 * accounts. Chained calls on one Browser read the latest response through Html.
 */
using System.Text.RegularExpressions;

namespace NorleRio.Tests;

public class ProfileTests
{
    /// <summary>
    /// The size argument goes to Browser.Png unchanged, and the limit test passes 200001.
    /// </summary>
    static Upload Image(int size = 0) => new Upload("foto.png", Browser.Png(size), "image/png");

    [Fact]
    public void Profile_ShowsDefaultsAndTheEditLinkOnlyToItsOwner()
    {
        string name = Browser.NewName("view");
        var b = Browser.Registered(name).Get("User/UserProfile.aspx?User=" + name);
        Assert.Contains("images/default_avatar.png", b.Html);
        Assert.Contains("Uživatel zatím nenapsal žádné informace.", b.Html);
        Assert.Contains("Není nahrána žádná fotografie", b.Html);
        Assert.Contains("UserProfileChange.aspx?User=" + name, b.Html);

        var other = new Browser().Get("User/UserProfile.aspx?User=" + name);
        Assert.Contains(">" + name + "<", other.Html);
        Assert.DoesNotContain("UserProfileChange.aspx", other.Html);

        // The ampersand in the name must be escaped in the query string. The checks below require
        // it to appear only as &amp; inside the alt attribute, and never raw on the profile or on
        // Default.aspx.
        string ampersand = Browser.NewName("tom&jerry"), query = "?User=" + Uri.EscapeDataString(ampersand);
        Browser.Registered(ampersand).Get("User/UserProfileChange.aspx" + query).Click("LinkButtonPhotoGalleryAddPhoto")
            .Submit("ButtonLoadNewFoto", ("FileUploadNewFoto", Image()));
        var gallery = new Browser().Get("User/UserProfile.aspx" + query);
        Assert.Contains("alt=\"" + ampersand.Replace("&", "&amp;") + "\"", gallery.Html);
        Assert.DoesNotContain(ampersand, gallery.Html);
        Assert.DoesNotContain(ampersand, new Browser().Get("Default.aspx").Html);
    }

    [Fact]
    public void ProfileChange_UploadsAndRemovesTheAvatar_EditsTheDescription_AddsAPhoto()
    {
        string name = Browser.NewName("edit"), change = "User/UserProfileChange.aspx?User=" + name;
        var b = Browser.Registered(name);
        b.Get(change).Submit("ButtonSendPhoto", ("FileUploadNewAvatar", Image()));
        Assert.Contains("images/avatars/" + name + "/" + name + ".png", b.Get("User/UserProfile.aspx?User=" + name).Html);

        // The first click opens the description editor. The second click posts the field value and
        // saves it, and the response then links back to the profile.
        b.Get(change).Click("LinkButtonChangeDescription");
        b.Click("LinkButtonChangeDescription", ("LiteEditorControlDescription", "<b>Karate od roku 2001</b>"));
        Assert.Contains("href=\"UserProfile.aspx?User=" + name + "\"", b.Html);
        Assert.Contains("<b>Karate od roku 2001</b>", b.Get("User/UserProfile.aspx?User=" + name).Html);

        b.Get(change).Click("LinkButtonPhotoGalleryAddPhoto").Submit("ButtonLoadNewFoto", ("FileUploadNewFoto", Image()));
        Assert.Contains("Fotografie byla nahrána", b.Html);
        // The photo file name must be 36 characters of hex digits and dashes, which is the length
        // of a hyphenated GUID.
        Assert.Matches("images/photos/" + name + "/[0-9a-f-]{36}\\.png", b.Get("User/UserProfile.aspx?User=" + name).Html);

        b.Get(change).Click("LinkButtonRemoveAvatar");
        Assert.Contains("images/default_avatar.png", b.Get("User/UserProfile.aspx?User=" + name).Html);
    }

    [Fact]
    public void ProfileChange_RefusesAnAvatarOver200kBOrNotAnImage()
    {
        string name = Browser.NewName("big");
        var b = Browser.Registered(name).Get("User/UserProfileChange.aspx?User=" + name);
        // 200001 bytes is one byte over 200000, so the profile must still show the default avatar.
        b.Submit("ButtonSendPhoto", ("FileUploadNewAvatar", Image(200001)));
        Assert.Contains("images/default_avatar.png", b.Get("User/UserProfile.aspx?User=" + name).Html);

        // The PNG bytes are sent under a .txt name with a text/plain type, which is expected to
        // bring up the supported-formats message instead of an upload.
        b.Get("User/UserProfileChange.aspx?User=" + name).Submit("ButtonSendPhoto", ("FileUploadNewAvatar", new Upload("avatar.txt", Browser.Png(), "text/plain")));
        Assert.Contains("Podporované formáty: gif, jpg, png a bmp.", b.Html);
        Assert.Contains("images/default_avatar.png", b.Get("User/UserProfile.aspx?User=" + name).Html);
    }

    [Fact]
    public void ProfileChange_StopsAtTenPhotos()
    {
        string name = Browser.NewName("ten");
        var b = Browser.Registered(name).Get("User/UserProfileChange.aspx?User=" + name).Click("LinkButtonPhotoGalleryAddPhoto");
        // Eleven submits is one more than the limit. The asserts require the add link to be gone
        // and the gallery to list exactly ten photos.
        for (int i = 0; i < 11; i++)
            b.Submit("ButtonLoadNewFoto", ("FileUploadNewFoto", Image()));
        Assert.DoesNotContain("LinkButtonPhotoGalleryAddPhoto", b.Html);
        Assert.Equal(10, Regex.Matches(b.Get("User/UserProfile.aspx?User=" + name).Html, "<li><a href=\"../images/photos/").Count);
    }

    [Fact]
    public void ProfileChange_TurnsAwayOtherUsers()
    {
        string name = Browser.NewName("owner");
        Browser.Registered(name);
        var intruder = Browser.Registered(Browser.NewName("intruder")).Get("User/UserProfileChange.aspx?User=" + name);
        // A different logged-in user is sent to Default.aspx, while an anonymous Browser lands on
        // Login.aspx.
        Assert.EndsWith("/Default.aspx", intruder.Url.AbsolutePath);
        Assert.EndsWith("/Login.aspx", new Browser().Get("User/UserProfileChange.aspx?User=" + name).Url.AbsolutePath);
    }
}

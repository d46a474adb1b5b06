/*
 * Tests for events and articles: the admin creates and edits them under Admin, and anonymous
 * browsers check the public lists and detail pages. AddEvent and AddArticle post the add forms and
 * read the new item's id back from the edit link on the page that follows, so later steps can open
 * its edit and detail pages.
 */
using System.Text.RegularExpressions;

namespace NorleRio.Tests;

/// <summary>Events and articles: written in the admin area, read on the public pages.</summary>
public class NewsTests
{
    /// <summary>
    /// A PNG upload of the given size for event and article images.
    /// </summary>
    static Upload Image(int size = 0) => new Upload("obrazek.png", Browser.Png(size), "image/png");

    /// <summary>
    /// Events get fixed dates, 1.3.2027 to 2.3.2027, and an optional image.
    /// </summary>
    static string AddEvent(Browser admin, string name, Upload image = null)
    {
        admin.Get("Admin/Events/AddAction.aspx").Submit("ButtonSave", ("TextBoxActionName", name), ("LiteEditorControl", "Turnaj v " + name),
            ("TextBoxDateActionStart", "1.3.2027"), ("TextBoxDateActionEnd", "2.3.2027"), ("FileUploadActionImage", image));
        // If no edit link with this name appears, as when the save is refused, the match fails and
        // the id is an empty string.
        return Regex.Match(admin.Html, @"EditAction\.aspx\?id=([0-9a-f-]{36})"">" + name + "<").Groups[1].Value;
    }

    static string AddArticle(Browser admin, string name, string text)
    {
        admin.Get("Admin/ArticleManagemant/AddArticle.aspx").Submit("ButtonSave", ("TextBoxArticleName", name), ("LiteEditorControl", text));
        // Read the same way from the EditArticle link, so an empty string again means the article
        // was not added.
        return Regex.Match(admin.Html, @"EditArticle\.aspx\?id=([0-9a-f-]{36})"">" + name + "<").Groups[1].Value;
    }

    [Fact]
    public void AdminHome_ShowsTheAdminMenu()
    {
        var admin = Browser.Admin().Get("Admin/Default.aspx");
        Assert.Contains("Events/ListAction.aspx", admin.Html);
        Assert.Contains("ArticleManagemant/Default.aspx", admin.Html);
    }

    [Fact]
    public void AdminEvents_AddEditPublishAndChangeTheImage()
    {
        var admin = Browser.Admin();
        string name = Browser.NewName("Turnaj"), id = AddEvent(admin, name, Image());
        // A non-empty id shows the event was saved and listed.
        Assert.NotEqual("", id);
        admin.Get("Admin/Events/EditAction.aspx?id=" + id);
        Assert.Contains("value=\"1.3.2027\"", admin.Html);
        Assert.Contains("Turnaj v " + name, admin.Html);
        Assert.Contains("ButtonDeleteImage", admin.Html);
        // A new event is not published, so the public list does not show it.
        Assert.DoesNotContain(name, new Browser().Get("Events/Default.aspx").Html);

        name += "b";
        // Renames and publishes in one save; the detail page then points the image into a folder
        // named after the new name, and the file must be served.
        admin.Submit("ButtonSave", ("CheckBoxIsPublished", "on"), ("TextBoxActionName", name));
        string image = Regex.Match(new Browser().Get("Events/Event.aspx?id=" + id).Html, "images/events/" + name + "/[0-9a-f-]{36}\\.png").Value;
        Assert.Equal(System.Net.HttpStatusCode.OK, admin.Status(image));

        // Deleting the image also posts an empty end date; afterwards the default image is shown
        // and the old file gives 404.
        admin.Get("Admin/Events/EditAction.aspx?id=" + id).Submit("ButtonDeleteImage", ("TextBoxDateActionEnd", ""));
        Assert.Contains("images/default_event.png", new Browser().Get("Events/Event.aspx?id=" + id).Html);
        Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.Status(image));

        // A new image uploaded with the save button lands under another GUID name; the empty end
        // date leaves only the start date on the detail page.
        admin.Get("Admin/Events/EditAction.aspx?id=" + id).Submit("ButtonSave", ("FileUploadActionImage", Image()), ("TextBoxDateActionEnd", ""));
        string detail = new Browser().Get("Events/Event.aspx?id=" + id).Html, newImage = Regex.Match(detail, "images/events/" + name + "/[0-9a-f-]{36}\\.png").Value;
        Assert.Equal(System.Net.HttpStatusCode.OK, admin.Status(newImage));
        Assert.Contains(">1. 3. 2027<", detail);
        Assert.DoesNotContain(">2. 3. 2027<", detail);
    }

    [Fact]
    public void AdminEvents_RefuseAnImageOver100kB()
    {
        string name = Browser.NewName("Velky");
        var admin = Browser.Admin();
        // 100001 bytes is one over the 100 kB limit, so the event is not created and the id is
        // empty.
        Assert.Equal("", AddEvent(admin, name, Image(100001)));
        Assert.Contains("Maximální povolená velikost obrázku je do 100kB", admin.Html);
        // The refused form keeps the typed name.
        Assert.Contains("value=\"" + name + "\"", admin.Html);
    }

    [Fact]
    public void Events_ListsPublishedEventsAndShowsTheirDates()
    {
        var admin = Browser.Admin();
        string name = Browser.NewName("Seminar"), id = AddEvent(admin, name);
        admin.Get("Admin/Events/EditAction.aspx?id=" + id).Submit("ButtonSave", ("CheckBoxIsPublished", "on"));

        Assert.Contains("Event.aspx?id=" + id, new Browser().Get("Events/Default.aspx").Html);
        Assert.Contains(name, new Browser().Get("Default.aspx").Html);
        var detail = new Browser().Get("Events/Event.aspx?id=" + id);
        Assert.Contains(">1. 3. 2027<", detail.Html);
        Assert.Contains(">2. 3. 2027<", detail.Html);
        Assert.Contains("images/default_event.png", detail.Html);
    }

    [Fact]
    public void AdminArticles_CountListAddAndEdit()
    {
        var admin = Browser.Admin();
        // Reads the article count shown on the admin page so the add can be checked as count + 1.
        int count = int.Parse(Regex.Match(admin.Get("Admin/ArticleManagemant/Default.aspx").Html, @"LabelCountArticles"">(\d+)<").Groups[1].Value);
        string name = Browser.NewName("Clanek"), id = AddArticle(admin, name, "Text clanku");
        Assert.Contains(">" + (count + 1) + "<", admin.Get("Admin/ArticleManagemant/Default.aspx").Html);

        string renamed = name + " nový";
        admin.Get("Admin/ArticleManagemant/EditArticle.aspx?id=" + id);
        Assert.Contains("Text clanku", admin.Html);
        // Saving with a new image renames and publishes the article; the new name contains a space
        // and a diacritic.
        admin.Submit("ButtonSave", ("TextBoxArticleName", renamed), ("LiteEditorControl", "Nový text"),
            ("CheckBoxIsPublished", "on"), ("FileUploadArticleImage", Image()));
        Assert.Contains("value=\"" + renamed + "\"", admin.Html);

        var detail = new Browser().Get("Articles/Article.aspx?id=" + id);
        Assert.Contains(">" + renamed + "<", detail.Html);
        Assert.Contains("Nový text", detail.Html);
        // The image folder the test expects is the new name with its space turned into an
        // underscore.
        Assert.Equal(System.Net.HttpStatusCode.OK, admin.Status(Regex.Match(detail.Html, "images/articles/" + renamed.Replace(" ", "_") + "/[0-9a-f-]{36}\\.png").Value));
    }

    [Fact]
    public void AdminArticles_RefuseANameThatExists()
    {
        var admin = Browser.Admin();
        string name = Browser.NewName("Dvakrat");
        AddArticle(admin, name, "Poprvé");
        admin.Get("Admin/ArticleManagemant/AddArticle.aspx").Submit("ButtonSave", ("TextBoxArticleName", name), ("LiteEditorControl", "Podruhé"));
        Assert.Contains("Článek s tímto názvem již existuje.", admin.Html);
    }

    [Fact]
    public void Articles_ListsPublishedArticlesShortenedAndShowsTheWholeText()
    {
        var admin = Browser.Admin();
        // The text is 700 characters: "karate " is seven characters, repeated 100 times.
        string name = Browser.NewName("Dlouhy"), text = string.Concat(Enumerable.Repeat("karate ", 100)), id = AddArticle(admin, name, text);
        admin.Get("Admin/ArticleManagemant/EditArticle.aspx?id=" + id).Submit("ButtonSave", ("CheckBoxIsPublished", "on"));

        var list = new Browser().Get("Articles/Default.aspx");
        Assert.Contains("Article.aspx?id=" + id, list.Html);
        // The list cuts the text to its first 650 characters and adds "...", so the full text
        // appears only on the detail page.
        Assert.Contains(text.Substring(0, 650) + "...", list.Html);
        Assert.DoesNotContain(text, list.Html);
        var detail = new Browser().Get("Articles/Article.aspx?id=" + id);
        Assert.Contains(text, detail.Html);
        // The author link names admin, who wrote the article.
        Assert.Contains("UserProfile.aspx?User=admin", detail.Html);
        Assert.Contains("images/default_article.png", detail.Html);
    }

    [Fact]
    public void DetailPages_WithoutAnIdGoBackToTheirList()
    {
        // With no id the detail pages cannot parse a Guid and redirect to their list pages.
        Assert.EndsWith("/Articles/Default.aspx", new Browser().Get("Articles/Article.aspx").Url.AbsolutePath);
        Assert.EndsWith("/Events/Default.aspx", new Browser().Get("Events/Event.aspx").Url.AbsolutePath);
    }
}

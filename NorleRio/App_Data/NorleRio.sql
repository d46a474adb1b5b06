-- Database of the NorleRio site (Microsoft SQL Server). The membership tables and procedures come
-- from aspnet_regsql; the site adds two columns of its own to aspnet_Users.
ALTER TABLE aspnet_Users ADD Avatar nvarchar(256) NULL;
ALTER TABLE aspnet_Users ADD UserDescription nvarchar(max) NULL;

CREATE TABLE Articles (
    ArticleId uniqueidentifier NOT NULL PRIMARY KEY,
    UserId uniqueidentifier NOT NULL,
    Publish bit NULL,
    Name nvarchar(50) NOT NULL,
    Created datetime NOT NULL,
    Text nvarchar(max) NOT NULL,
    Image nvarchar(256) NULL
);

CREATE TABLE Events (
    EventId uniqueidentifier NOT NULL PRIMARY KEY,
    Publish bit NULL,
    Name nvarchar(50) NOT NULL,
    Created datetime NOT NULL,
    Text nvarchar(max) NOT NULL,
    Image nvarchar(256) NULL,
    DateEventStart datetime NOT NULL,
    DateEventEnd datetime NULL
);

CREATE TABLE Photos (
    PhotoId uniqueidentifier NOT NULL PRIMARY KEY,
    UserId uniqueidentifier NOT NULL,
    date datetime NOT NULL,
    type nvarchar(10) NOT NULL,
    Publish bit NULL DEFAULT 1
);

CREATE TABLE CategorieMA (
    MAId int NOT NULL PRIMARY KEY,
    NameMA nvarchar(50) NOT NULL
);

CREATE TABLE CTProfile (
    CTName nvarchar(50) NOT NULL PRIMARY KEY,
    Admin uniqueidentifier NOT NULL,
    Logo nvarchar(256) NULL,
    ProfileDescription nvarchar(max) NULL,
    HomePage nvarchar(256) NULL,
    CategorieId int NOT NULL,
    Registered datetime NOT NULL DEFAULT (GETDATE())
);

INSERT INTO CategorieMA (MAId, NameMA) VALUES (1, N'Karate');
INSERT INTO CategorieMA (MAId, NameMA) VALUES (2, N'Judo');
INSERT INTO CategorieMA (MAId, NameMA) VALUES (3, N'Taekwondo');
INSERT INTO CategorieMA (MAId, NameMA) VALUES (4, N'Aikido');
INSERT INTO CategorieMA (MAId, NameMA) VALUES (5, N'Kickbox');
GO

CREATE VIEW GetAllPublishedArticles AS
SELECT a.ArticleId, a.Name AS NameArticle, a.Created, a.Text, COALESCE(a.Image, '') AS Image, u.UserName AS Autor
FROM Articles a JOIN aspnet_Users u ON u.UserId = a.UserId
WHERE a.Publish = 1;
GO

CREATE VIEW GetAllPublishedEvents AS
SELECT EventId, Name AS NameEvent, DateEventStart, DateEventEnd, Text, COALESCE(Image, '') AS Image
FROM Events
WHERE Publish = 1;
GO

CREATE PROCEDURE add_reg_CTProfile @username nvarchar(256), @profilename nvarchar(50) AS
INSERT INTO CTProfile (CTName, Admin, Logo, ProfileDescription, HomePage, CategorieId)
SELECT @profilename, UserId, '', '', '', (SELECT MIN(MAId) FROM CategorieMA)
FROM aspnet_Users
WHERE UserName = @username;
GO

-- The shop database for SQLite: one table an entity set of ShopDbEntities (see ShopDb.ssdl).
CREATE TABLE Article (Id integer PRIMARY KEY AUTOINCREMENT, Title nvarchar, ArticleTypeId int NOT NULL, ImgUrl nvarchar, Contents nvarchar, DisplayOrder int, Status int, MetaKeywords nvarchar, MetaDescription nvarchar, Tags nvarchar, Clicks int, ShortUrl nvarchar, CreateOn datetime, FromUrl nvarchar);
CREATE TABLE ArticleType (Id integer PRIMARY KEY AUTOINCREMENT, Name nvarchar, Status int, DisplayOrder int);
CREATE TABLE Brand (Id integer PRIMARY KEY AUTOINCREMENT, Name nvarchar, Status int, DisplayOrder int, MetaKeywords nvarchar, MetaDescription nvarchar, LogoUrl nvarchar);
CREATE TABLE Category (Id integer PRIMARY KEY AUTOINCREMENT, Name nvarchar, Status int, DisplayOrder int, MetaKeywords nvarchar, MetaDescription nvarchar, PictureUrl nvarchar, ParentCategoryId int NOT NULL);
CREATE TABLE Method (Id integer PRIMARY KEY AUTOINCREMENT, Name nvarchar, Contents nvarchar);
CREATE TABLE ProductAlbum (Id integer PRIMARY KEY AUTOINCREMENT, Url nvarchar, PruductId int NOT NULL, IsHome bit NOT NULL, DisplayOrder int NOT NULL);
CREATE TABLE SuperUser (Id integer PRIMARY KEY AUTOINCREMENT, UserName nvarchar, Pwd nvarchar, Status bit, Role int);
CREATE TABLE Template (Id integer PRIMARY KEY AUTOINCREMENT);
CREATE TABLE WebConfig (Id integer PRIMARY KEY AUTOINCREMENT, Name nvarchar, KeyWord nvarchar, Description nvarchar, Icp nvarchar, Email nvarchar, Address nvarchar, Tel nvarchar, StatisticsTool nvarchar);
CREATE TABLE Advertising (Id integer PRIMARY KEY AUTOINCREMENT, Name nvarchar, Names nvarchar, Contents nvarchar);
CREATE TABLE Product (Id integer PRIMARY KEY AUTOINCREMENT, Name nvarchar, Sku nvarchar, ShortUrl nvarchar, ShowPlace nvarchar, Status int, Quantity int, SalePrice decimal, CostPrice decimal, CategoryId int, BrandId int, MethodId int, AlbumId int, DisplayOrder int, BeginTime datetime, EndTime datetime, CreateOn datetime, IsPost bit, Contents nvarchar, MetaKeywords nvarchar, MetaDescription nvarchar);
CREATE TABLE Member (Id integer PRIMARY KEY AUTOINCREMENT, Email nvarchar, PassWord nvarchar);
-- The site settings row that WebConfigService reads and updates.
INSERT INTO WebConfig (Id, Name) VALUES (1, '');
-- The root category: CategoryService treats parent 1 as the root.
INSERT INTO Category (Id, Name, Status, DisplayOrder, ParentCategoryId) VALUES (1, 'Root', 1, 0, 0);

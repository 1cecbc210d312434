/*
 * Exposes the shop database as an Entity Framework ObjectContext with one lazily created ObjectSet
 * per entity set. Each of the three constructors gives the base class a connection and the fixed
 * container name, then runs Initialize. The connection is a named config entry by default, a
 * caller's string, or an existing EntityConnection. Every instance therefore gets the same
 * materialization handling. Each query set is built on first access and reused for the context's
 * lifetime.
 */
namespace EntityModel
{
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.EntityClient;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public partial class ShopDbEntities : ObjectContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up a connection string entry of that name
        /// in the application configuration, instead of parsing the text as a connection string.
        /// </summary>
        public const string ConnectionString = "name=ShopDbEntities";
        /// <summary>
        /// This must match the model's entity container name, because every set name passed to
        /// CreateObjectSet below is resolved within this container.
        /// </summary>
        public const string ContainerName = "ShopDbEntities";
    
        #region Constructors
    
        public ShopDbEntities()
            : base(ConnectionString, ContainerName)
        {
            // Every constructor calls Initialize after the base constructor runs. Without it,
            // proxy creation would stay on and loaded entities would skip the tracker reset.
            this.Initialize();
        }
    
        public ShopDbEntities(string connectionString)
            : base(connectionString, ContainerName)
        {
            this.Initialize();
        }
    
        /// <summary>
        /// Uses a caller-built EntityConnection instead of resolving one from a string.
        /// </summary>
        public ShopDbEntities(EntityConnection connection)
            : base(connection, ContainerName)
        {
            this.Initialize();
        }
    
        #endregion


		#region ObjectSet Properties
        /// <summary>
        /// Each backing field stays null until its property is first read. The ?? operator then
        /// creates the set once and returns the cached instance afterwards. The string must name an
        /// entity set in the container exactly.
        /// </summary>
        private ObjectSet<Article> _articles;
        public ObjectSet<Article> Articles
        {
            get { return _articles  ?? (_articles = CreateObjectSet<Article>("Articles")); }
        }
        private ObjectSet<ArticleType> _articleTypes;
        public ObjectSet<ArticleType> ArticleTypes
        {
            get { return _articleTypes  ?? (_articleTypes = CreateObjectSet<ArticleType>("ArticleTypes")); }
        }
        private ObjectSet<Brand> _brands;
        public ObjectSet<Brand> Brands
        {
            get { return _brands  ?? (_brands = CreateObjectSet<Brand>("Brands")); }
        }
        private ObjectSet<Category> _categories;
        public ObjectSet<Category> Categories
        {
            get { return _categories  ?? (_categories = CreateObjectSet<Category>("Categories")); }
        }
        private ObjectSet<Method> _methods;
        public ObjectSet<Method> Methods
        {
            get { return _methods  ?? (_methods = CreateObjectSet<Method>("Methods")); }
        }
        private ObjectSet<ProductAlbum> _productAlbums;
        public ObjectSet<ProductAlbum> ProductAlbums
        {
            get { return _productAlbums  ?? (_productAlbums = CreateObjectSet<ProductAlbum>("ProductAlbums")); }
        }
        private ObjectSet<SuperUser> _superUsers;
        public ObjectSet<SuperUser> SuperUsers
        {
            get { return _superUsers  ?? (_superUsers = CreateObjectSet<SuperUser>("SuperUsers")); }
        }
        private ObjectSet<Template> _templates;
        public ObjectSet<Template> Templates
        {
            get { return _templates  ?? (_templates = CreateObjectSet<Template>("Templates")); }
        }
        private ObjectSet<WebConfig> _webConfigs;
        public ObjectSet<WebConfig> WebConfigs
        {
            get { return _webConfigs  ?? (_webConfigs = CreateObjectSet<WebConfig>("WebConfigs")); }
        }
        private ObjectSet<Advertising> _advertisings;
        public ObjectSet<Advertising> Advertisings
        {
            get { return _advertisings  ?? (_advertisings = CreateObjectSet<Advertising>("Advertisings")); }
        }
        private ObjectSet<Product> _products;
        public ObjectSet<Product> Products
        {
            get { return _products  ?? (_products = CreateObjectSet<Product>("Products")); }
        }
        /// <summary>
        /// Adding a set means adding a field like this one plus a property whose string matches the
        /// entity set name.
        /// </summary>
        private ObjectSet<Member> _members;
        public ObjectSet<Member> Members
        {
            get { return _members  ?? (_members = CreateObjectSet<Member>("Members")); }
        }

        #endregion

    }
}

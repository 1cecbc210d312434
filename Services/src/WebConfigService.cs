/*
 * Reads and updates the site settings rows held in WebConfigs.
 */
using System.Linq;
using EntityModel;
namespace Services
{
    public class WebConfigService
    {

        ShopDbEntities dbContext = DbContextHelper.GetCurrentDbContext();

        public WebConfig GetModel()
        {
            // Always reads the row with Id 1, whatever other rows exist.
            return dbContext.WebConfigs.FirstOrDefault(w => w.Id == 1);
        }

        public void UpdateConfig(WebConfig web)
        {
            // Looks the row up by web.Id rather than by 1, and copies only these eight fields onto
            // the tracked row before saving.
            var result = dbContext.WebConfigs.FirstOrDefault(w => w.Id == web.Id);
            result.KeyWord = web.KeyWord;
            result.Icp = web.Icp;
            result.Email = web.Email;
            result.Description = web.Description;
            result.Address = web.Address;
            result.Name = web.Name;
            result.StatisticsTool = web.StatisticsTool;
            result.Tel = web.Tel;
            dbContext.SaveChanges();

        }
    }
}

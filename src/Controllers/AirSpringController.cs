/*
 * Lists and searches air spring records from two sources: the database, through IAirSpringService
 * and the unit of work, and the Elasticsearch index named air-springs, through
 * IElasticSearchService. When Index finds the AirSpring table empty, it first seeds 100 generated
 * records and then returns a page of results. The GET search actions render a full view or a
 * partial for a keyword. The two POST actions return small fixed-size result sets as partial
 * views.
 */
using AutoMapper;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace ECommerce.Web.Controllers
{
    public class AirSpringController : Controller
    {
        private readonly IAirSpringService _airSpringService;
        private readonly IElasticSearchService _elasticSearchService;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public AirSpringController(IAirSpringService airSpringService, IHttpContextAccessor httpContextAccessor, IUnitOfWork unitOfWork, IElasticSearchService elasticSearchService, IMapper mapper)
        {
            _airSpringService = airSpringService;
            _httpContextAccessor = httpContextAccessor;
            _unitOfWork = unitOfWork;
            _elasticSearchService = elasticSearchService;
            _mapper = mapper;
        }

        /// <summary>
        /// Builds size sample records and creates them one at a time, awaiting each CreateAsync
        /// before starting the next. Every cycled field picks from its array with i modulo that
        /// array's length, so arrays of different lengths give varied combinations. For i = 16 the
        /// record has OrderCode 100016, ReferenceNo REF-16, Weight 16.5, OemTitle BMC (16 % 15 =
        /// 1), ManufacturerName DUNLOP FR (16 % 13 = 3), PModel AL, VehicleType TRUCK and
        /// ProductionDate 1977.
        /// </summary>
        private async Task DefaultDataAdd(int size)
        {
            var oemTitles = new string[] {"BERGISCHE ACHSEN", "BMC", "BPW", "BUSSING", "DAF", "EVO", "EVO (MB)", "GRANNING", "HANOMAG-HENSCHEL", "IVECO", "KASSBOHRER", "MAGIRUS-DEUTZ", "MAN", "MENARRINI", "MERCEDES-BENZ" };

            var oemNos = new string[] {"0220024400", "7B71090", "02.200.24.40.0", "0220024300", "0220024400", "536905265", "0689677", "1622111", "4.771.143.000", "4.771.170.000", "4.771.441.000", "4771143000", "4.771.155.000", "4.771.143.123", "A143.000" };

            var manufacturerNames = new string[] { "AIRTECH", "CF GOMMA", "CONTITECH", "DUNLOP FR", "DUNLOP UK", "FABIO", "FIRESTONE", "GOODYEAR", "PHOENIX", "SAMPA", "TAURUS", "VIBRACOUSTIC", "WABCO" };
            var manufacturerNos = new string[] { "3644", "\t1S28524", "92574", "644N", "D11S01", "PNP301470101", "PNP301470102", "34644", "1RAA390295", "W01010ASDA" };

            var pModels = new string[] { "SL", "Diğer Aks Serileri", "AL", "O", "Diğer Kamyon Serileri", "Tüm Modeller", "OH Serisi", "Diğer Otobüs Serileri", "Travego", "O 402", "Citaro", "O 317", "FL7", "B12" };
            var vehicleTypes = new string[] { "TRAILER", "TRUCK", "BUS" };

            var productionDate = new string[] { "1970", "1971", "1972", "1980", "1990", "1953", "1977", "1985", "1991", "1992" };

            for (int i = 0; i < size; i++)
            {
                // Brand reads the OEM title array with the same index, so Brand always equals
                // OemTitle. Weight comes from double.ToString, so its decimal separator follows
                // the current culture.
                var airSpring = new AirSpringAddDto
                {
                    OrderCode = (100000 + i).ToString(),
                    OrderNo = i.ToString(),
                    ReferenceNo = "REF-" + i.ToString(),
                    Description = "",
                    Weight = (i + 0.5).ToString(),
                    InsidePallet = "72",
                    PalletSize = "80*115*88",

                    OemTitle = oemTitles[i % oemTitles.Length],
                    OemNo = oemNos[i % oemNos.Length],
                    ManufacturerName = manufacturerNames[i % manufacturerNames.Length],
                    ManufacturerNo = manufacturerNos[i % manufacturerNos.Length],
                    Brand = oemTitles[i % oemTitles.Length],
                    PModel = pModels[i % pModels.Length],
                    VehicleType = vehicleTypes[i % vehicleTypes.Length],
                    VehicleClass = "EU",
                    ProductionDate = productionDate[i % productionDate.Length],
                    ImgUrl1 = "",
                    ImgUrl2 = "",
                    ImgUrl3 = "",
                    ImgUrl4 = ""
                };
                await _airSpringService.CreateAsync(airSpring);
            }
        }

        [HttpGet]
        public async Task<IActionResult> Index(int currentPage = 1, int pageSize = 5, bool isAscending = false)
        {
            // Seeding runs only when the row count is zero, so once records exist, later requests
            // go straight to paging.
            if (await _unitOfWork.Set<AirSpring>().CountAsync() == 0)
            {
                await DefaultDataAdd(100);
            }

            // The page is read from the database service, starting at page 1 with five items by
            // default.
            var response = await _airSpringService.GetAllByPagingAsync(currentPage, pageSize, isAscending);

            return View(response);
        }

        [HttpGet]
        public async Task<IActionResult> ElasticIndex(int currentPage = 1, int pageSize = 5, bool isAscending = false)
        {
            // Fetches documents from the air-springs Elasticsearch index instead of the database.
            var response = await _elasticSearchService.GetAllDocuments("air-springs");
            return View(response);
        }

        [HttpGet]
        public async Task<IActionResult> Search(string keyword, int currentPage = 1, int pageSize = 5, bool isAscending = false)
        {
            var response = await _airSpringService.SearchAsync(keyword, currentPage, pageSize, isAscending);
            return View(response);
        }

        [HttpPost]
        public async Task<IActionResult> SearchName(string keyword)
        {
            // Fixed to page 1 with three items in descending order, so this POST returns a short
            // partial list whatever the client sends besides the keyword.
            var response = await _airSpringService.SearchAsync(keyword, 1, 3, false);
            return PartialView(response);
        }

        [HttpGet]
        public async Task<IActionResult> SearchElastic(string keyword, int currentPage = 1, int pageSize = 5, bool isAscending = false)
        {
            // Makes the same call as SearchNameElastic on the same index, but with 10000 in place
            // of 5 as the first argument, and renders the result as a partial.
            var response = await _elasticSearchService.SearchName(10000, keyword, "air-springs");
            return PartialView(response);
        }

        [HttpPost]
        public async Task<IActionResult> SearchNameElastic(string keyword)
        {
            // POST counterpart of SearchElastic, using the same index, keyword and partial view.
            var response = await _elasticSearchService.SearchName(5, keyword, "air-springs");
            
            return PartialView(response);
        }
    }
}

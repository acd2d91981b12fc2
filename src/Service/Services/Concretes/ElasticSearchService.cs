/*
 * Queries a search index over HTTP through a NEST client built from the "ElasticSearch:Url"
 * setting, and returns the deserialized AirSpring documents of each response.
 */
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;
using Microsoft.Extensions.Configuration;
using Nest;

namespace ECommerce.Service.Services.Concretes
{
    public class ElasticSearchService : IElasticSearchService
    {
        private readonly ElasticClient _client;

        public ElasticSearchService(IConfiguration configuration)
        {
            _client = new ElasticClient(new Uri(configuration["ElasticSearch:Url"]));
        }

        public async Task<IReadOnlyCollection<AirSpring>> GetAllDocuments(string indexName)
        {
            // At most 10000 documents come back, however many the index holds.
            var response = await _client.SearchAsync<AirSpring>(s => s.Index(indexName).Size(10000).MatchAll());
            return response.Documents;
        }

        public async Task<IReadOnlyCollection<AirSpring>> SearchName(int size, string keyword, string indexName)
        {
            // The keyword is wrapped in wildcards and parsed as query_string syntax, so "scan"
            // matches any term containing it; size caps the number of hits.
            var response = await _client.SearchAsync<AirSpring>(s => s.Index(indexName).Size(size).Query(q => q.QueryString(d => d.Query("*" + keyword + "*"))));
            return response.Documents;
        }
    }
}

/*
 * Reads mobile support settings: an application id, client id and URL, plus lists of ticket tags
 * and article filters.
 */
using CodeTitans.JSon;
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class ZendeskMobileApi : IZendeskMobileApi, IJSonReadable
    {
        private const string ApplicationIdKey = "application_id";
        private const string ClientIdKey = "client_id";
        private const string UrlKey = "url";
        private const string TicketTagsKey = "ticket_tags";
        private const string ArticleFiltersKey = "article_filters";

        public ZendeskMobileApi() {}

        public string ApplicationId { get; private set; }
        public string ClientId { get; private set; }
        public string Url { get; private set; }
        public ICollection<string> ArticleFilters { get; private set; }
        public ICollection<string> TicketTags { get; private set; }

		public void Read(IJSonObject input)
		{
			// The three strings are optional and stay null when their keys are absent.
			if(input.Contains(ApplicationIdKey))
			{
                ApplicationId = input[ApplicationIdKey].StringValue;
			}

			if(input.Contains(ClientIdKey))
			{
                ClientId = input[ClientIdKey].StringValue;
			}

			if(input.Contains(UrlKey))
			{
                Url = input[UrlKey].StringValue;
			}

            // Both lists are created anew on every Read, so they are empty, never null, when their
            // keys are missing, and a second Read does not append to the first one's entries.
            TicketTags = new List<string>();
			if(input.Contains(TicketTagsKey))
			{
                foreach (var ticketTag in input[TicketTagsKey].ArrayItems)
                {
                    TicketTags.Add(ticketTag.StringValue);
                }
			}

            ArticleFilters = new List<string>();
            if(input.Contains(ArticleFiltersKey))
			{
                foreach (var articleFilter in input[ArticleFiltersKey].ArrayItems)
                {
                    ArticleFilters.Add(articleFilter.StringValue);
                }
			}
		}
    }
}

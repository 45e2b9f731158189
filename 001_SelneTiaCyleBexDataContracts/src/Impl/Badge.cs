/*
 * Builds a badge from a JSON object. Every key is checked with Contains before it is read, so any
 * subset of keys is accepted. A missing key leaves its property at the default: Id 0, strings
 * null.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Badge : IJSonReadable, IBadge
    {
        private const string IdKey = "id";
        private const string NameKey = "name";
        private const string DescriptionKey = "description";
        private const string ImageURLKey = "url";
        private const string AssetIdKey = "asset_id";

        public Badge()
        {
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string ImageURL { get; private set; }

        public string AssetId { get; private set; }

        public void Read(IJSonObject input)
        {
            if (input.Contains(IdKey))
            {
                Id = input[IdKey].Int32Value;
            }

            if (input.Contains(NameKey))
            {
                Name = input[NameKey].StringValue;
            }

            if (input.Contains(DescriptionKey))
            {
                Description = input[DescriptionKey].StringValue;
            }

            // The image URL is read from the plain "url" key, not from a key named after the
            // property.
            if (input.Contains(ImageURLKey))
            {
                ImageURL = input[ImageURLKey].StringValue;
            }

            if (input.Contains(AssetIdKey))
            {
                AssetId = input[AssetIdKey].StringValue;
            }
        }
    }
}

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Acknowledgement replies that carry nothing beyond the error state.
    /// </summary>
    internal class EmptyData : ErrorableData, IGeotrackingData, ITutorialSeenData, ILogEventsData, IToggleSoundData,
        IDeviceInfoSavedData, IFavouriteGameAddedData, IFavouriteGameRemovedData, IPermissionsUpdatedData,
        IErrorLoggedData
    {
        public EmptyData()
        {
        }
    }
}

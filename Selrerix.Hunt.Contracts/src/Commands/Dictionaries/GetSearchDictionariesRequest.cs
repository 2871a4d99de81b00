namespace Selrerix.Hunt.Commands.Dictionaries
{
    /// <summary>
    /// Both flags are set only through Extend, never from the request body.
    /// </summary>
    public class GetSearchDictionariesRequest : ISelrerixRequest<GetSearchDictionariesResponse>
    {
        // Флаг, указывающий, следует ли включать список АО.
        //
        // По умолчанию мы не загружаем его.
        public bool IncludeOutfitters { get; private set; }
        
        // Флаг, указывающий, следует ли принудительно выполнить обновление справочников.
        public bool ForceUpdate { get; private set; }

        /// <summary>
        /// ForceUpdate defaults to false, so a normal call may return cached dictionaries.
        /// </summary>
        public void Extend(bool includeOutfitters, bool forceUpdate = false)
        {
            IncludeOutfitters = includeOutfitters;
            ForceUpdate = forceUpdate;
        }
    }
    
    public class GetSearchDictionariesResponse : ISelrerixResponse
    {
        /// <summary>
        /// The time the dictionaries were last refreshed. A client can compare it to decide whether
        /// to reload.
        /// </summary>
        public DateTime UpdateDate { get; set; }
        
        // Справочник направлений.
        public IList<string> Destinations { get; set; } = null!;

        // Справочник охотничьих видов.
        public IList<string> Species { get; set; } = null!;
        
        // Дополнительный справочник - список АО.
        public IList<string> Outfitters { get; set; } = null!;
        
        // Дополнительный справочник - классификация объектов охоты.
        public IList<string> GameClassifications { get; set; } = null!;
        
        // Дополнительный справочник - типы гида.
        public IList<string> GuidanceTypes { get; set; } = null!;
    }
}

namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Determines the importance of the plugin search method. The more performance costs a plugin has, 
    /// the smaller the value should be that is assigned to this field.
    /// </summary>
    public enum SearchCost
    {
        Lowest = 0,
        Low = 1,
        Medium = 2,
        High = 3,
        Highest = 4,
        
    }
}

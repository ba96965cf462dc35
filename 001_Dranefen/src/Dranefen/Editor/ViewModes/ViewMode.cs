/*
 * Four display layouts. Default is zero, so it is the enum's default value.
 */
namespace Dranefen.Editor.ViewModes {
    
    internal enum ViewMode {
        
        Default = 0,
        
        Compact = 1,
        
        Expanded = 2,
        
        Detailed = 3,
    }
}

/*
 * Links a rule to the next node taken on success and the next taken on failure, forming a
 * branching chain.
 */
namespace Dranefen.PluginsInterface.Automation
{
    public interface IRuleNode
    {
        RuleBase Data { get; set; }
        IRuleNode OnSuccessNode { get; }
        IRuleNode OnFailureNode { get; }
        bool IsStartPoint { get; }
    }

}

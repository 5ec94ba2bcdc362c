/*
 * A plain List of AST nodes, constrained to Node subclasses.
 */
using System.Collections.Generic;

namespace Clang.Ast
{
    public class NodeCollection<TNode> : List<TNode>
        where TNode : Node
    {
    }
}

/*
 * Collects simple paths between two nodes by recursive depth-first search. The shared static stack
 * holds the current path. Each push is popped by the same call, or by its caller when the call
 * reaches the end node and returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class test
{
  public static Stack<Node> stack;
  public static List<Node[]> sers;

  //判断某节点是否在栈中
  public static bool isNodeInStack(Node node)
  {
    return stack.Contains(node);
  }
  //用深度优先搜索算法获取一个节点到另一个节点的路径集合
  //cNode 正在遍历的节点
  //pNode 正在遍历的父节点
  //sNode 起节点
  //eNode 终点节点
  //oks 找到的路径集合
  public static bool getPaths(Node cNode, Node pNode, Node sNode, Node eNode, List<List<Node>> oks)
  {
    Node node = null;
    if (cNode != null && pNode != null && cNode == pNode)
    {
      return false;
    }
    if (cNode != null)
    {
      int i = 0;
      stack.Push(cNode);
      if (cNode == eNode)
      {
        // ToArray lists the top of the stack first, so each path runs from end to start: A-B-C
        // from A to C gives [C, B, A].
        oks.Add(new List<Node>(stack.ToArray().ToList()));
        return true;
      }
      // A node with no neighbours skips the scan; a null entry also ends the scan early.
      node = cNode.nodes.Count > 0 ? cNode.nodes[i] : null;
      //遍历直接相连的所有节点
      while (node != null)
      {
        // The root call tries every neighbour. Deeper calls skip the start, the parent and nodes
        // already on the path, which prevents cycles.
        if (pNode != null)
        {
          if (node == sNode || node == pNode || isNodeInStack(node))
          {
            i++;
            if (i >= cNode.nodes.Count)
            {
              node = null;
            }
            else
            {
              node = cNode.nodes[i];
            }
            continue;
          }
        }
        //遍历节点
        if (getPaths(node, cNode, sNode, eNode, oks))
        {
          // The child left the end node on the stack, so it is removed here.
          stack.Pop();
        }
        i++;
        if (i >= cNode.nodes.Count)
        {

          node = null;
        }
        else
        {
          node = cNode.nodes[i];
        }
      }
      stack.Pop();
      return false;
    }
    else
    {
      return false;
    }
  }

  static test()
  {
    stack = new Stack<Node>();
    sers = new List<Node[]>();
  }
  public test()
  {

  }

}

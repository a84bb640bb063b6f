/*
 * Graph vertex with a name and a list of neighbouring nodes.
 */
using System.Collections.Generic;

public class Node
{
  public string name;
  public List<Node> nodes;
  public string getName() {
    return this.name;
  }
  public void setName(string name) {
    this.name = name;
  }

  public Node() {
    this.nodes = new List<Node>();
  }

}

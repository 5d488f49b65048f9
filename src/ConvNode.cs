/// <summary>
/// One page of a conversation: the prompt, the replies and the node each reply links to.
/// </summary>
public class ConvNode {
	public string prompt;
	public string[] replies;
	public int[] nodeLinks;
}

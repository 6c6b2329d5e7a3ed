/// <summary>
/// One link of the combo chain: the name of the combo that was made.
/// </summary>
public class ComboChainLink {
	public string name;

	public ComboChainLink(string name) {
		this.name = name;
	}
}

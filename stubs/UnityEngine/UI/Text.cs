// Stand-in for Unity: the UI label that the UI script writes its counts to.
namespace UnityEngine.UI;

public class Text
{
    public string text;
}

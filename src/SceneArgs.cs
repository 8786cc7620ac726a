/// <summary>
/// Scene event payload: the build index of the scene entered or left.
/// </summary>
public class SceneArgs
{
	public int SceneIndex ;
}

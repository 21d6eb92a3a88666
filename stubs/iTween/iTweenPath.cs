// Stand-in for iTween's path component (outside code): a named list of nodes that iTween.GetPath returns.
using System.Linq;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = string.Empty;
	public Vector3[] nodes = new Vector3[0];

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath found = Host.Live<iTweenPath>().FirstOrDefault(p => p.pathName == requestedName);
		return found ? found.nodes : null;
	}
}

/*
 * On Start, records this scene's name through Configuration.lastScene and starts music through the
 * BackgroundSound singleton.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveCurrentScene : MonoBehaviour
{
	public ScenesList currentScene;
	private string scene;

	public virtual void Start ()
	{
		scene = Scenes.getScene(currentScene);
		Configuration.lastScene(scene);
		BackgroundSound.instance.startMusic();
	}

	public virtual void Main ()
	{
	}
}

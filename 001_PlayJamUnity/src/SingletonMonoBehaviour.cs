/*
 * Gives a MonoBehaviour subclass a single surviving instance. Awake keeps the first component,
 * marks it to persist across scene loads, and destroys the GameObject of any later duplicate.
 * Instance stays null until Awake or Test assigns it.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T: class
{

	private static T instance;
	
	static SingletonMonoBehaviour()
	{}
	
	public static T Instance
	{
		get
		{
			return instance;
		}
	
	}
	
	protected virtual void Awake()
	{
		Debug.Log (this.GetType().Name + ".Awake");
		// A duplicate destroys its whole GameObject, not just the component.
		if(instance != null && (this as T) != instance)
		{
			Debug.LogWarning("Destory for SingletonMonoBehaviour");
			GameObject.Destroy(gameObject);
		}
		else
		{
			instance = (this as T);
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public void Idle()
	{    }
	/// <summary>
	/// Fills a missing instance by finding an existing T in the scene, or else by creating a
	/// GameObject named after T and adding T to it.
	/// </summary>
	public void Test()
	{
		if(instance == null)
		{
			instance = GameObject.FindObjectOfType(typeof(T)) as T;
			if(instance == null)
			{
				string monoBeheviourName = typeof(T).FullName;
				GameObject singleton_game_object = new GameObject(monoBeheviourName);
				instance = singleton_game_object.AddComponent(monoBeheviourName) as T;
			}
		}
	}
}

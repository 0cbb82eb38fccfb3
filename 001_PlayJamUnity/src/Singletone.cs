// The Google Play plugin's name for the project's Singleton<T>: hands on to Singleton<T>.Instance.
public class Singletone<T> where T : class, new() { public static T instance { get { return Singleton<T>.Instance; } } }

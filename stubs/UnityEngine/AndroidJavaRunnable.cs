// Stand-in for the Unity engine (UnityEngine.AndroidJavaRunnable): runnables handed to the bridge are never run.
namespace UnityEngine;

public delegate void AndroidJavaRunnable();

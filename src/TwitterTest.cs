/*
 * A test screen with three IMGUI buttons to authenticate, post with an authentication check, or
 * post directly through SPTwitter. Start initialises SPTwitter and logs each authentication
 * result. OnDestroy unsubscribes only if the instance still exists.
 */
using UnityEngine;

public class TwitterTest : MonoBehaviour
{    
	void OnGUI()
	{
		if(GUI.Button(new Rect(0,0,200,100), "Login"))
		{
			SPTwitter.instance.AuthenticateUser();
		}
		if(GUI.Button(new Rect(300,200,200,100), "PostWithAuthCheck"))
		{
			SPTwitter.instance.PostWithAuthCheck("PostWithAuthCheck");
		}
		if(GUI.Button(new Rect(500,400,200,100), "Post"))
		{
			SPTwitter.instance.Post("Post");
		}
	}

	void Start ()
	{
		SPTwitter.instance.Init();
		SPTwitter.instance.OnAuthCompleteAction += OnAuth;
	}

	void OnDestroy ()
	{
		if (SPTwitter.HasInstance)
			SPTwitter.instance.OnAuthCompleteAction -= OnAuth;
	}

	private void OnAuth(TWResult res)
	{
		Debug.Log("Onauth " + res.IsSucceeded);
	}
}

// Stand-in for Stan's Assets' SPTwitter and TWResult (Mobile Social Plugin): signs in at once, prints the posts.
using System;
using UnityEngine;

public class SPTwitter : SA_Singleton<SPTwitter> {
	public Action<TWResult> OnAuthCompleteAction = delegate {}, OnPostingCompleteAction = delegate {};

	public bool IsAuthed { get; private set; }

	public void Init() {}

	public void AuthenticateUser() {
		IsAuthed = true;
		Console.WriteLine("Twitter: signed in");
		OnAuthCompleteAction(new TWResult { IsSucceeded = true });
	}

	public void PostWithAuthCheck(string text, Texture2D image = null) {
		if (!IsAuthed) AuthenticateUser();
		Post(text, image);
	}

	public void Post(string text, Texture2D image = null) {
		Console.WriteLine("Twitter: post " + text + (image != null ? " with image" : ""));
		OnPostingCompleteAction(new TWResult { IsSucceeded = IsAuthed });
	}
}

public class TWResult {
	public bool IsSucceeded;
}

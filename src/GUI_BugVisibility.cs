/*
 * Keeps a bug active only while this renderer is visible to a camera and mirrors that state in the
 * shared UberManager.visibleGuiBugs list. Unity's visibility callbacks do this as the view changes
 * unless doVisibility is false. CheckVisibility reconciles the state on demand regardless of
 * doVisibility and checks Contains before adding or removing.
 */
using System;

[Serializable]
public class GUI_BugVisibility : UnityEngine.MonoBehaviour
{
	public GUI_BugTransformer myTransformer;
	public bool doVisibility;
	
	public GUI_BugVisibility()
	{
		this.doVisibility = true;
	}
	
	public virtual void OnBecameVisible()
	{
		// Unity's bool conversion is false when myBug is null or destroyed.
		if (this.myTransformer.myBug && this.doVisibility)
		{
			this.myTransformer.myBug.SetActive(true);
			UberManager.visibleGuiBugs.Add(this.myTransformer.myBug);
		}
	}
	
	public virtual void OnBecameInvisible()
	{
		if (this.myTransformer.myBug && this.doVisibility)
		{
			this.myTransformer.myBug.SetActive(false);
			UberManager.visibleGuiBugs.Remove(this.myTransformer.myBug);
		}
	}
	
	public virtual void CheckVisibility()
	{
		if (this.myTransformer.myBug)
		{
			// This reads the renderer's current visibility, so it also works for changes made
			// while the callbacks were suppressed.
			if (this.renderer.isVisible)
			{
				this.myTransformer.myBug.SetActive(true);
				if (!UberManager.visibleGuiBugs.Contains(this.myTransformer.myBug))
				{
					UberManager.visibleGuiBugs.Add(this.myTransformer.myBug);
				}
			}
			else
			{
				this.myTransformer.myBug.SetActive(false);
				if (UberManager.visibleGuiBugs.Contains(this.myTransformer.myBug))
				{
					UberManager.visibleGuiBugs.Remove(this.myTransformer.myBug);
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}

/*
 * Each time the object is about to render while active and enabled, rebuilds a command buffer on
 * cam that runs after forward opaque geometry. The buffer sets _Mat to the parent's world-to-local
 * matrix and draws rend with its shared material into a temporary texture _ATex cleared to white.
 * Enabling, disabling or going inactive removes the buffer from the camera.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class ReflectEffectManager : MonoBehaviour
{
	public Camera cam;
	public MeshRenderer rend;

	private CommandBuffer commandBuffer = null;
	int aTexID;
     int matID;
     void Start()
     {
          // The shader property IDs are set here, so GenerateBuffer relies on Start having run
          // first.
          aTexID = Shader.PropertyToID("_ATex");
          matID = Shader.PropertyToID("_Mat");
     }

	void Cleanup ()
	{
		if (commandBuffer != null && cam != null)
		{
				cam.RemoveCommandBuffer(CameraEvent.AfterForwardOpaque, commandBuffer);
			
		}
	}

	public void OnEnable ()
	{
		Cleanup();
	}

	public void OnDisable ()
	{
		Cleanup();
	}

	public void OnWillRenderObject()
	{
		var act = gameObject.activeInHierarchy && enabled;
		if (!act)
		{
			Cleanup();
			return;
		}
          GenerateBuffer();

	}

	public void GenerateBuffer(){
          // Clears every command buffer on cam, including buffers added by other scripts, before
          // the new one is attached, so buffers do not stack up from frame to frame.
          cam.RemoveAllCommandBuffers();
		if(commandBuffer != null)
		{
			commandBuffer.Clear();
		}
		else 
		{
			commandBuffer = new CommandBuffer();
		}
		commandBuffer.SetGlobalMatrix(matID,transform.parent.worldToLocalMatrix); 
		// Width and height of -2 ask for half the camera's pixel size, in a 16-bit RGB565 format.
		commandBuffer.GetTemporaryRT(aTexID,-2,-2,0,FilterMode.Bilinear,RenderTextureFormat.RGB565);
		commandBuffer.SetRenderTarget(aTexID);
          //DISPLAY BACKGROUND
		commandBuffer.ClearRenderTarget(false,true,Color.white);
		commandBuffer.DrawRenderer(rend, rend.sharedMaterial);

		commandBuffer.ReleaseTemporaryRT(aTexID);

		cam.AddCommandBuffer(CameraEvent.AfterForwardOpaque, commandBuffer);
	}

}

/*
 * Passes each rendered camera image through mat before it reaches the screen.
 */
using UnityEngine;

public class Grayscale : MonoBehaviour
{
  public Material mat;
  void OnRenderImage(RenderTexture src, RenderTexture dest)
  {
    Graphics.Blit(src, dest, mat);
  }
}

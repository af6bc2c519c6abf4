// Stand-in for Unity's post-processing package (UnityEngine.PostProcessing): the profile's colour
// grading settings, which testaeff writes. Nothing is rendered.
namespace UnityEngine.PostProcessing
{
  public class PostProcessingBehaviour : MonoBehaviour
  {
    public PostProcessingProfile profile = new PostProcessingProfile();
  }

  public class PostProcessingProfile
  {
    public ColorGradingModel colorGrading = new ColorGradingModel();
  }

  public class ColorGradingModel
  {
    public Settings settings;

    public struct TonemappingSettings
    {
      public float neutralBlackIn;
    }

    public struct Settings
    {
      public TonemappingSettings tonemapping;
    }
  }
}

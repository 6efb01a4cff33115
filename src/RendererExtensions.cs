using UnityEngine;

public static class RendererExtensions              // Custom class for extending unity Renderer class
{
    /// <summary>
    /// True when the renderer's bounds overlap the camera's view frustum.
    /// </summary>
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
      Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
      return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}

/*
 * An edit-mode image effect with the same structure as Twirl but a default radius of 0.4. It sends
 * angle, center and radius to ImageEffects.RenderDistortion.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    [ExecuteInEditMode]
    [AddComponentMenu ("Image Effects/Displacement/Vortex")]
    public class Vortex : ImageEffectBase {
        public Vector2 radius = new Vector2(0.4f,0.4f);
        public float angle = 50;
        public Vector2 center = new Vector2(0.5f,0.5f);

        void OnRenderImage (RenderTexture source, RenderTexture destination) {
            ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
        }
    }
}

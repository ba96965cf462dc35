/*
 * A typed list of cameras on top of CollectionBase that also tracks one current camera.
 * SetCurrentCamera adds the camera if it is missing, so the current camera is always one that was
 * added, though Remove does not clear it.
 */
namespace Dranefen.Showroom
{
    using System;
    using System.Collections;

    public sealed class CameraCollection : CollectionBase
    {
        /// <summary>
        /// Null until SetCurrentCamera is called.
        /// </summary>
        private Camera currentCamera;

        public Camera this[int index]
        {
            get
            {
                return (Camera) base.List[index];
            }
            set
            {
                base.List[index] = value;
            }
        }

        public Camera CurrentCamera
        {
            get
            {
                return this.currentCamera;
            }
        }

        public void Add(Camera camera)
        {
            base.List.Add(camera);
        }

        public void Remove(Camera camera)
        {
            base.List.Remove(camera);
        }

        public bool Contains(Camera camera)
        {
            return base.List.Contains(camera);
        }

        /// <summary>
        /// Membership is checked first, so passing a camera already in the list never adds it a
        /// second time.
        /// </summary>
        public void SetCurrentCamera(Camera camera)
        {
            if (!this.Contains(camera))
            {
                this.Add(camera);
            }
            this.currentCamera = camera;
        }
    }
}

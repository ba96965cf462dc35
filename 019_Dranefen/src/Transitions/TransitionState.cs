namespace Transitions {
	//Animation parameters
	internal sealed class TransitionState
	{
		/// <summary>
		/// Each field defaults to the neutral state (no offset, zoom 1, no rotation, fully opaque)
		/// when left unassigned.
		/// </summary>
		public TransitionState(System.Drawing.PointF relativePosition, float zoom, float angle, byte alpha) {
			RelativePosition = relativePosition;
			Zoom = zoom;
			Angle = angle;
			Alpha = alpha;
		}

		//All the parameters are public, it's a struct replacement
		public System.Drawing.PointF RelativePosition = new System.Drawing.PointF();
		public float Zoom = 1;
		public float Angle;
		public byte Alpha = 255;
	}
}

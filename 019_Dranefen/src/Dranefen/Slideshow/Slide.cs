/*
 * Holds one slide's picture path, caption text and styling, timing and tween choices, plus
 * separate entry, center and exit transition states for the image and for the caption.
 * SetImageTransitionType and SetTextTransitionType both pass a TransitionType into one shared
 * switch, which fills the matching trio of state fields through ref parameters. A Random type is
 * first replaced by a drawn concrete type. The six state fields stay null until the matching
 * setter has run.
 */
namespace Dranefen.Slideshow {
	public sealed class Slide {
		private string imagePath; //The image string
		internal Transitions.TransitionState imageEntryState; //appearing image transition
		internal Transitions.TransitionState imageCenterState; //image transition
		internal Transitions.TransitionState imageExitState; //disappearing image transition
		internal Transitions.TransitionState textEntryState; //appearing text transition
		internal Transitions.TransitionState textCenterState; //text transition
		internal Transitions.TransitionState textExitState; //disappearing text transition
		private int time = 1000; //defautl time
		private int transitionTime = 1000; //Transition time
		private string text = string.Empty; //Text to display
		private System.Drawing.Color fontColor = System.Drawing.Color.White; //Font color
		private System.Drawing.Font font = System.Windows.Forms.Control.DefaultFont; //Displaying Font
		private System.Drawing.PointF textRelativePosition = new System.Drawing.PointF(); //Where to display the text
		private bool shadowed = true;
		/// <summary>
		/// Black at alpha 100 of 255, so the shadow is partly see-through.
		/// </summary>
		private System.Drawing.Color shadowColor = System.Drawing.Color.FromArgb(100, System.Drawing.Color.Black);
		private System.Drawing.Point shadowOffset = new System.Drawing.Point(1, 1);

		public Dranefen.General.Tween.TweenType StartTweenType = Dranefen.General.Tween.TweenType.EaseOut;
		public short StartTweenForce = 2;
		public Dranefen.General.Tween.TweenType EndTweenType = Dranefen.General.Tween.TweenType.EaseOut;
		public short EndTweenForce = 2;

		public System.Drawing.Point ShadowOffset {
			get {
				return shadowOffset;
			}
			set {
				shadowOffset = value;
			}
		}

		public bool Shadowed {
			get {
				return shadowed;
			}
			set {
				shadowed = value;
			}
		}

		public System.Drawing.Color ShadowColor {
			get {
				return shadowColor;
			}
			set {
				shadowColor = value;
			}
		}
		///<summary>Transition time in milliseconds</summary>
		public int TransitionTime {
			get {
				return transitionTime;
			}
			set {
				// Zero or negative values are silently ignored, so the previous time (1000 ms by
				// default) stays in place.
				if (value > 0)
					transitionTime = value;
			}
		}
		///<summary>Show time in milliseconds</summary>
		public int Time {
			get {
				return time;
			}
			set {
				// Unlike TransitionTime, any value is stored here, including zero or negative.
				time = value;
			}
		}

		public string ImagePath {
			get {
				return imagePath;
			}
			set {
				imagePath = value;
			}
		}

		public System.Drawing.PointF TextRelativePosition {
			get {
				return textRelativePosition;
			}
			set {
				textRelativePosition = value;
			}
		}

		public System.Drawing.Color FontColor {
			get {
				return fontColor;
			}
			set {
				fontColor = value;
			}
		}

		public System.Drawing.Font Font {
			get {
				return font;
			}
			set {
				font = value;
			}
		}

		public string Text {
			get {
				return text;
			}
			set {
				text = value;
			}
		}

		private void SetTransitionStates(TransitionType transitionType, ref Transitions.TransitionState entryState, ref Transitions.TransitionState centerState, ref Transitions.TransitionState exitState) { //Set the transitions
			// A Random request is resolved first: the count of TransitionType names times the
			// value from ValueGenerator is truncated to an int and cast to the enum, and the draw
			// repeats while it lands on Random or on 0. For example, with 10 names and a draw of
			// 0.37 the cast yields value 3.
			if (transitionType == TransitionType.Random)
				do
					transitionType = (TransitionType)((int)(System.Enum.GetNames(typeof(TransitionType)).Length * Dranefen.General.ValueGenerator.GenerateRandomDouble()));
				while (transitionType == TransitionType.Random || transitionType == 0); //Can't generate a random transition type
			// Every case gives the center state position (0,0), zoom 1, angle 0 and alpha 255; the
			// cases differ only in the entry and exit states, whose arguments are relative
			// position, zoom, angle and alpha.
			switch (transitionType) {
				case TransitionType.Appear:
					// Appear makes all three states identical and opaque, so nothing moves, scales
					// or fades between them.
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					break;
				case TransitionType.Fade:
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 0);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 0);
					break;
				case TransitionType.FadeAndZoom:
					// Grows from zoom 0.75 to 1 while fading in, then on to 1.5 while fading out.
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(), 0.75F, 0, 0);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(), 1.5f, 0, 0);
					break;
				case TransitionType.FadeAndZoomRotate:
					// Entry and exit both use zoom 5, with angles -0.75 and 0.75 mirrored around
					// the center state.
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(), 5, -0.75F, 0);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(), 5, 0.75F, 0);
					break;
				case TransitionType.LeftEntrance:
					// Entrances leave on the side opposite the one they came from: here x goes -1,
					// 0, then 1.
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(-1, 0), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					// Exit alpha is 0 in every positional case, so the slide fades as it moves
					// off, while its entry stays opaque.
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(1, 0), 1, 0, 0);
					break;
				case TransitionType.RightEntrance:
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(1, 0), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(-1, 0), 1, 0, 0);
					break;
				case TransitionType.LeftDoor:
					// Doors leave on the same side they came from: here x goes -1, 0, then -1
					// again.
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(-1, 0), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(-1, 0), 1, 0, 0);
					break;
				case TransitionType.RightDoor:
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(1, 0), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(1, 0), 1, 0, 0);
					break;
				case TransitionType.TopEntrance:
					// The vertical cases mirror the horizontal ones on the y axis: TopEntrance
					// goes y -1, 0, then 1.
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(0, -1), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(0, 1), 1, 0, 0);
					break;
				case TransitionType.BottomEntrance:
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(0, 1), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(0, -1), 1, 0, 0);
					break;
				case TransitionType.TopDoor:
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(0, -1), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(0, -1), 1, 0, 0);
					break;
				case TransitionType.BottomDoor:
					entryState = new Transitions.TransitionState(new System.Drawing.PointF(0, 1), 1, 0, 255);
					centerState = new Transitions.TransitionState(new System.Drawing.PointF(), 1, 0, 255);
					exitState = new Transitions.TransitionState(new System.Drawing.PointF(0, 1), 1, 0, 0);
					break;
				default:
					// Any value without a case here, including an integer from the random draw
					// that matches no case, throws with the type's text followed by a decoded
					// message.
					throw new System.Exception(transitionType.ToString() + TextCodec.DecodeBase64Text("IABuAG8AdAAgAGkAbQBwAGwAZQBtAGUAbgB0AGUAZAAuAA=="));
			}
		}

		public void SetImageTransitionType(TransitionType transitionType) {
			// Passes the image fields by ref, so the new states replace the image trio directly
			// and the text trio is left untouched.
			this.SetTransitionStates(transitionType, ref imageEntryState, ref imageCenterState, ref imageExitState);
		}

		public void SetTextTransitionType(TransitionType transitionType) {
			// Same logic for the caption, so the image and the caption can have different,
			// independently drawn transitions.
			this.SetTransitionStates(transitionType, ref textEntryState, ref textCenterState, ref textExitState);
		}
	}
}

/*
 * Typed list of slides tied to one SlideshowStage, which is told through RaiseSlideCountChanged
 * after each Add, Remove and Clear.
 */
namespace Dranefen.Slideshow {

	public sealed class SlideCollection : global::System.Collections.CollectionBase {
		private SlideshowStage stage;

		public SlideCollection(SlideshowStage stage) {
			this.stage = stage;
		}

		/// <summary>
		/// The cast with as returns null for a stored item that is not a Slide; replacing an item
		/// by index raises no count event.
		/// </summary>
		public Slide this[int index] {
			get {
				return List[index] as Slide;
			}
			set {
				List[index] = value;
			}
		}

		public int Add(Slide slide) {
			int index = List.Add(slide);
			stage.RaiseSlideCountChanged(stage, global::System.EventArgs.Empty);
			return index;
		}

		public void Remove(Slide slide) {
			List.Remove(slide);
			stage.RaiseSlideCountChanged(stage, global::System.EventArgs.Empty);
		}

		public int IndexOf(Slide slide) {
			return List.IndexOf(slide);
		}

		public void Clear() {
			List.Clear();
			stage.RaiseSlideCountChanged(stage, global::System.EventArgs.Empty);
		}
	}
}

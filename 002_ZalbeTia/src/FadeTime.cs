/*
 * Holds fade-in and fade-out durations with a tick interval, and works out how much opacity, on a
 * 0 to 100 scale, each tick adds or removes.
 */
namespace ZalbeTia {
	public struct FadeTime
	{
		public FadeTime(int fadeIn, int fadeOut)
		{
			this.In = fadeIn;
			this.Out = fadeOut;
			this.Interval = 0;
		}

		public int Interval;
		public int In;
		public int Out;
		
		public float InStep
		{
			get
			{
				float opacity = 100.0F;
				float time = (float)this.In;
				// With In 500 and Interval 50, this gives 100 / (500 / 50) = 10 opacity per tick.
				return (float)(opacity / (time / this.Interval));
			}
		}
		public float OutStep
		{
			get
			{
				float opacity = 100.0F;
				float time = (float)this.Out;
				return (float)(opacity / (time / this.Interval));
			}
		}
        }
	}

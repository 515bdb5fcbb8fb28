namespace XX
{
	/// <summary>
	/// The variables a particle is started with (PtcST), read by its init function.
	/// </summary>
	public class EfParticleVarContainer
	{
		public float[] Av;
		public EfParticleVarContainer(float[] _Av)
		{
			this.Av = _Av;
		}
		/// <summary>
		/// 0 past the end: callers give as many variables as they need.
		/// </summary>
		public float Get(int i)
		{
			return (i < this.Av.Length) ? this.Av[i] : 0f;
		}
	}
}

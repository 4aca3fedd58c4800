namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Front for the library cache; one GacUtil is made on first use and reused.
	/// </summary>
	public class GACManager
	{
		/// <summary>
		/// Installs an assembly in to the GAC
		/// </summary>
		/// <returns>true if success, false otherwise</returns>
		public bool Install(Context context, AssemblyType assemblyType, ConfigType configType)
		{
			return GetGACManager().Install(context, assemblyType, configType);
        }
        /// <summary>
        /// Removes a copy of an assembly from the GAC
        /// </summary>
        /// <returns>true if success, false otherwise</returns>
        public bool Remove(Context context)
        {
            return GetGACManager().Remove(context);
        }
        #region Helpers
        private IGAC GetGACManager()
		{
			if(gac == null)
			{
				gac = new GacUtil();
			}
			return gac;
		}
		#endregion
		private IGAC gac = null;
	}
}

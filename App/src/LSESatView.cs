namespace App
{
	/// <summary>
	/// Recent state of a single navigation satellite
	/// </summary>
	public sealed class LSESat
	{
		public short  Prn;          // Satellite number of positioning (PRN)
		public float Elevation;      // satellite elevation angle in degrees
		public float Azimuth;        // azimuth of satellite
		public short SignalStrength; // signal strength in [dB/Hz]
		public bool UsedInSolution;  // actually used for position and height determination
		public bool IsVisible;       // visible?      
		public GPSsat_ID_SYS GsatSystem; // satellite system the PRN belongs to
		public bool IsUpdated;         // reported since the last completed update
		public bool IsChanged;         // solution use, position or signal strength changed with the last report
		public bool IsPositionChanged; // solution use or position changed with the last report

		public LSESat()
		{
			this.Prn = 0;
			this.Elevation = 0;
			this.Azimuth = 0;
			this.SignalStrength = 0;            
			this.UsedInSolution = false;
			this.IsVisible = false;
			this.GsatSystem = GPSsat_ID_SYS.GpsNAVSTAR;
			this.IsUpdated = false;
			this.IsChanged = false;
			this.IsPositionChanged = false;
		}

		/// <summary>
		/// Number and system are left untouched, so a reset slot still belongs to the same
		/// satellite and system.
		/// </summary>
		public void Reset()
		{
			Elevation          = 0;
			Azimuth            = 0;
			SignalStrength     = 0;            
			UsedInSolution     = false;
			IsVisible          = false;
			IsUpdated          = false; 
			IsChanged          = false; 
			IsPositionChanged  = false; 
		}        
	}


	/// <summary>
	/// Description of satellite positions for satellite view based updates
	/// </summary>
	public sealed class LSESatView
	{
		public const short MAX_SATELLITES = 300;
		public short GpsUsed;      // number of GPS satellites used in solution
		public short GlonassUsed;  // number of GLONASS satellites used in solution
		public short SbasUsed;     // number of SBAS satellites used in solution
		public short GalileoUsed;  // number of Galileo satellites used in solution
		public short BeidouUsed;   // number of BeiDou satellites used in solution
		public short Reserved;
		/// <summary>
		/// Indexed directly by satellite number; entries stay null until that number is first
		/// reported and are never removed again.
		/// </summary>
		public LSESat[] Sat = new LSESat[MAX_SATELLITES+1];

		public LSESatView()
		{
			this.GpsUsed = 0;
			this.GlonassUsed = 0;
			this.Reserved = 0;
			this.SbasUsed = 0;
			this.GalileoUsed = 0;
			this.BeidouUsed = 0;
		}

		public short UsedInSolutionCount
		{
			get
			{
				// Reserved is not included. The sum is cast back to short.
				return (short)(this.GpsUsed + this.GlonassUsed + this.SbasUsed + this.GalileoUsed + this.BeidouUsed);
			}
		}

		public void Clear()
		{
			// Slot objects are kept and only reset, so their number and system stay fixed for
			// later reports.
			for(short i = 1; i <= MAX_SATELLITES; i++ )
				if(this.Sat[i] != null)
					this.Sat[i].Reset();
			this.Reserved = 0;
			this.GpsUsed = 0;
			this.GlonassUsed = 0;
			this.SbasUsed = 0;
			this.GalileoUsed = 0;
			this.BeidouUsed = 0;
		}

		public void RemoveSatellitesAll(GPSsat_ID_SYS gsatSystem)
		{
			for(short i = 1; i <= MAX_SATELLITES; i++ )
			{
				if( ( this.Sat[i] != null ) && ( this.Sat[i].GsatSystem == gsatSystem ) )
					this.Sat[i].Reset();
			}
			// Satellites of other systems and their counts are left as they are.
			ClearUsed(gsatSystem);
		}

		/// <summary>
		/// Ends an update cycle: satellites of the system that were not reported are reset
		/// and the used-in-solution count of the system is recounted.
		/// </summary>
		public void CompleteUpdate(GPSsat_ID_SYS gsatSystem)
		{
			// The count is rebuilt from the flags rather than trusted, so any drift from
			// incremental changes in AddSatellite is corrected once per cycle.
			ClearUsed(gsatSystem);
			for(short i = 1; i <= MAX_SATELLITES; i++ )
			{
				LSESat sate = this.Sat[i];
				if( ( sate == null ) || ( sate.GsatSystem != gsatSystem ) )
					continue;
				// Satellites of this system that were not reported since the last completion are
				// reset, which also clears their solution use before the recount.
				if(!sate.IsUpdated)
					sate.Reset();
				// Clearing the flag starts the next cycle, so each satellite must be reported
				// again to survive the next completion.
				sate.IsUpdated = false;
				if(sate.UsedInSolution)
					CountUsed(gsatSystem, true);
			}
		}

		public void AddSatellite(GPSsat_ID_SYS gsatSystem, int indexElem, bool usedInSolution, double elvin, double azin, int snrin)
		{
			if(indexElem <= 0 || indexElem > MAX_SATELLITES)
				return;
			if(!((elvin > 0.0) || (azin > 0.0) || (snrin > 0)))
				return;
			LSESat sate = this.Sat[indexElem];
			if(sate==null)
			{
				sate = new LSESat();
				sate.GsatSystem = gsatSystem;
				this.Sat[indexElem] = sate;
			}

			float elv = (float)elvin;
			float az = (float)azin;

			// Both change flags must be worked out before the new values are stored, because they
			// compare against the previous report.
			sate.Prn = (short) indexElem;
			sate.IsPositionChanged = (usedInSolution != sate.UsedInSolution) ||
				(elv != sate.Elevation) || (az != sate.Azimuth);
			sate.IsChanged = sate.IsPositionChanged || (snrin != sate.SignalStrength);

			sate.IsVisible = true;
			sate.IsUpdated = true;

			// The per-system count is adjusted only on a change in solution use, and it must
			// happen before UsedInSolution is overwritten. Example: false then true adds 1, and
			// true then false takes 1 away.
			if(sate.UsedInSolution != usedInSolution)
				CountUsed(sate.GsatSystem, usedInSolution);

			sate.UsedInSolution = usedInSolution;
			sate.Elevation = elv;
			sate.Azimuth = az;
			// Values outside the short range wrap around in the default unchecked context instead
			// of failing.
			sate.SignalStrength = (short) snrin;
		}

		private void ClearUsed(GPSsat_ID_SYS gsatSystem)
		{
			if(gsatSystem == GPSsat_ID_SYS.GpsNAVSTAR) this.GpsUsed = 0;
			else if(gsatSystem == GPSsat_ID_SYS.GpsGLONASS) this.GlonassUsed = 0;
			else if(gsatSystem == GPSsat_ID_SYS.GpsSBAS) this.SbasUsed = 0;
			else if(gsatSystem == GPSsat_ID_SYS.GpsGALILEO) this.GalileoUsed = 0;
			else if(gsatSystem == GPSsat_ID_SYS.GpsBEIDOU) this.BeidouUsed = 0;
		}

		private void CountUsed(GPSsat_ID_SYS gsatSystem, bool increase)
		{
			short delta = (short)(increase ? 1 : -1);
			if(gsatSystem == GPSsat_ID_SYS.GpsNAVSTAR) this.GpsUsed += delta;
			else if(gsatSystem == GPSsat_ID_SYS.GpsGLONASS) this.GlonassUsed += delta;
			else if(gsatSystem == GPSsat_ID_SYS.GpsSBAS) this.SbasUsed += delta;
			else if(gsatSystem == GPSsat_ID_SYS.GpsGALILEO) this.GalileoUsed += delta;
			else if(gsatSystem == GPSsat_ID_SYS.GpsBEIDOU) this.BeidouUsed += delta;
		}
	}
}

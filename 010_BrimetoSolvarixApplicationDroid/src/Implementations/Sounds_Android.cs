/*
 * Plays the wav file for a sound type through Android MediaPlayer, but only when the model's
 * ApplicationManager has useSounds set. Files come from the WavDir of the folder provider that
 * DependencyManager returns. Any exception goes to diagnostics at Error level and is not rethrown.
 * Each call prunes and extends a static player list.
 */
using System;
using System.Collections.Generic;
using Android.Media;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Implementations;

public class Sounds_Android : ISounds
{
	private readonly IDiagnostics.IDiagnostics _diagnostics;

	// Players of earlier beeps, kept until a later beep finds them finished and releases them.
	private static readonly List<MediaPlayer> _players = new List<MediaPlayer>();

	public Sounds_Android(IDiagnostics.IDiagnostics diagnostics)
	{
		_diagnostics = diagnostics;
	}

	public void PlayBeep(SolvarixSoundType solvarixSoundType)
	{
		if (!Model.Instance.ApplicationManager.useSounds)
		{
			return;
		}
		// Stays empty unless the file is missing, and is the text sent along with a caught
		// exception.
		string msg = "";
		try
		{
			string wavDir = DependencyManager.Get<IFolderProvider.IFolderProvider>().WavDir;
			string text;
			// Any sound type without its own case below falls back to Bleep1.wav.
			switch (solvarixSoundType)
			{
			case SolvarixSoundType.Bleep2:
				text = "Bleep2.wav";
				break;
			case SolvarixSoundType.Bleep3:
				text = "Bleep3.wav";
				break;
			case SolvarixSoundType.Bleep4:
				text = "Bleep4.wav";
				break;
			case SolvarixSoundType.Bleep5:
				text = "Bleep5.wav";
				break;
			case SolvarixSoundType.Bleep6:
				text = "Bleep6.wav";
				break;
			case SolvarixSoundType.Bleep7:
				text = "Bleep7.wav";
				break;
			case SolvarixSoundType.Bleep8:
				text = "Bleep8.wav";
				break;
			case SolvarixSoundType.Bleep9:
				text = "Bleep9.wav";
				break;
			case SolvarixSoundType.Eng_goin:
				text = "Eng_goin.wav";
				break;
			case SolvarixSoundType.Eng_goleft:
				text = "Eng_goleft.wav";
				break;
			case SolvarixSoundType.Eng_goright:
				text = "Eng_goright.wav";
				break;
			case SolvarixSoundType.Eng_goout:
				text = "Eng_goout.wav";
				break;
			case SolvarixSoundType.Eng_highrms:
				text = "Eng_highrms.wav";
				break;
			case SolvarixSoundType.Eng_obstored:
				text = "Eng_obstored.wav";
				break;
			case SolvarixSoundType.Eng_outoftol:
				text = "Eng_outoftol.wav";
				break;
			default:
				text = "Bleep1.wav";
				break;
			}
			// A missing file only sets msg. Playback is still attempted, and msg reaches
			// diagnostics only if a later step throws.
			if (!System.IO.File.Exists(System.IO.Path.Combine(wavDir, text)))
			{
				msg = "PlayBeep: sound file <" + text + "> doesn't exists on device!";
			}
			Android.Net.Uri source = Android.Net.Uri.FromFile(new Java.IO.File(System.IO.Path.Combine(wavDir, text)));
			MediaPlayer player = MediaPlayer.Create(Android.App.Application.Context, source);
			// The list is static and shared by all instances, so pruning and adding happen
			// together under one lock.
			lock (_players)
			{
				// Releases and drops players that have stopped, while players that are still
				// playing are kept so their sounds aren't cut off.
				_players.RemoveAll(p => { if (p.IsPlaying) return false; p.Release(); return true; });
				player.Start();
				_players.Add(player);
			}
		}
		catch (Exception ex)
		{
			_diagnostics.CommonDiagnostics(ex, msg, DiagnosticsLevel.Error);
		}
	}
}

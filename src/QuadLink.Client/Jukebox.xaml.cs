using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;
using System.Windows.Resources;
using System.Threading;
using System.Collections.Generic;

namespace QuadLink.Client
{
	public partial class Jukebox : UserControl
	{
		/// <summary>
		/// Each row holds a display name and the id appended to the stream URL in OnTimerDone.
		/// StartRandomTrack needs at least two rows, or its do-while never ends.
		/// </summary>
		string[,] mTracks = new string[11, 2] {
			{"coding in asm", "115992"},
			{"coding in c", "115993"},
			{"coding in caml", "115994"},
			{"coding in cpp", "115995"},
			{"coding in d", "115996"},
			{"coding in dotnet", "115997"},
			{"coding in fortran", "115998"},
			{"coding in java", "115999"},
			{"coding in ada", "116007"},
			{"coding in php", "116001"},
			{"coding in perl", "116010"}
		};

		// These two members are used to play a short sound over the music.
		private Queue<MediaElement> mSoundQueue = new Queue<MediaElement>();
		/// <summary>
		/// Keeps all seven pool elements, including ones currently out of the queue, so muting also
		/// reaches sounds that are playing.
		/// </summary>
		private List<MediaElement> mSoundList = new List<MediaElement>();
		private bool mSoundIsMuted;

		private Random mRandom = new Random();
		private int mTrackNumber;
		private string mTrackInfo = "";

		// Used for the music call-back.
		public SynchronizationContext mGuiThread;
		private Timer mTimer;

		MediaElement mSound = new MediaElement();
		MediaElement mMusic = new MediaElement();

		public Jukebox()
		{
			InitializeComponent();

			// Use this to make the music call-back asynchronuous.
			mGuiThread = SynchronizationContext.Current;

			// Add background music player.
			LayoutRoot.Children.Add(mSound);
			LayoutRoot.Children.Add(mMusic);
			mMusic.MediaEnded += new RoutedEventHandler(mMusic_MediaEnded);
			mMusic.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(mMusic_MediaFailed);
			mMusic.MediaOpened += new RoutedEventHandler(mMusic_MediaOpened);

			// Use a timer to wait for an internet connection to play an mp3.
			mTimer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);

			mSoundButton.Click += new RoutedEventHandler(mSoundButton_Click);
			mMusicButton.Click += new RoutedEventHandler(mMusicButton_Click);

			// Add 7 sound elements to the GUI tree; the actual sounds
			// are played through a pool of 7 sound elements in order 
			// to play very fast overlapping sounds.
			for (int i = 1; i < 8; i++)
			{
				var mediaElement = new MediaElement();
				LayoutRoot.Children.Add(mediaElement);
				mSoundQueue.Enqueue(mediaElement);
				mSoundList.Add(mediaElement);
			}

			// Load a random track and start playing it.
			StartRandomTrack();
		}

		public void PlaySound(string soundName)
		{
			// Pick an element from the pool.
			MediaElement sound = null;
			lock (mSoundQueue)
			{
				// With all seven elements busy, the sound is dropped, which caps overlapping
				// sounds at seven.
				if (mSoundQueue.Count > 0) sound = mSoundQueue.Dequeue();
			}

			if (sound != null)
			{
				StreamResourceInfo sri = Application.GetResourceStream(new Uri("Data/Sounds/" + soundName, UriKind.Relative));

				// Attached per play and detached in OnSoundEnded, so an element never carries two
				// handlers and is never enqueued twice.
				sound.MediaEnded += new RoutedEventHandler(OnSoundEnded);
				sound.SetSource(sri.Stream);
			}
		}

		private void OnSoundEnded(object sender, RoutedEventArgs e)
		{
			// Return element to queue.
			var mediaElement = (MediaElement)sender;
			// A new delegate instance removes the earlier one because delegates compare by target
			// and method.
			mediaElement.MediaEnded -= new RoutedEventHandler(OnSoundEnded);

			lock (mSoundQueue)
			{
				mSoundQueue.Enqueue(mediaElement);
			}
		}

		private void mSoundButton_Click(object sender, RoutedEventArgs e)
		{
			mSoundIsMuted = !mSoundIsMuted;
			mSoundMuteIcon.Visibility = mSoundIsMuted ? Visibility.Visible : Visibility.Collapsed;

			foreach (var mediaElement in mSoundList)
			{
				mediaElement.IsMuted = mSoundIsMuted;
			}
		}

		private void mMusicButton_Click(object sender, RoutedEventArgs e)
		{
			mMusic.IsMuted = !mMusic.IsMuted;
			mMusicMuteIcon.Visibility = mMusic.IsMuted ? Visibility.Visible : Visibility.Collapsed;
		}

		// This event will tell if the file is actually found.
		void mMusic_MediaOpened(object sender, RoutedEventArgs e)
		{
			SetNowPlayingText(mTrackInfo);
		}

		void mMusic_MediaFailed(object sender, ExceptionRoutedEventArgs e)
		{
			// Show file-not-found in banner.
			SetNowPlayingText("... failed to connect to music server ...");
		}

		/// <summary>
		/// Starting another track here keeps music playing indefinitely.
		/// </summary>
		void mMusic_MediaEnded(object sender, RoutedEventArgs e)
		{
			SetNowPlayingText("");

			// This kind of works like a feedback loop; the media element should be fixed, and not need tricks like these.
			mMusic.Stop();
			StartRandomTrack();
		}

		void OnTimer(object sender)
		{
			// Timer callbacks run on a pool thread; posting to the context captured in the
			// constructor moves the MediaElement work to the UI thread.
			mGuiThread.Post(OnTimerDone, null);
		}

		void OnTimerDone(object sender)
		{
			try
			{
				string uri = "http://api.jamendo.com/get2/stream/track/redirect/?id=" + mTracks[mTrackNumber, 1];
				mMusic.Source = new Uri(uri, UriKind.Absolute);

				// Shown only from MediaOpened, so the banner names the track once the stream has
				// actually opened.
				mTrackInfo = "Coding Music | Sample Composer | " + mTracks[mTrackNumber, 0];

				mMusic.Play();
			}
			catch
			{
			}
		}

		void StartRandomTrack()
		{
			// Cancel any pending start first so an older schedule cannot fire for the new pick.
			mTimer.Change(Timeout.Infinite, Timeout.Infinite);
			mMusic.Stop();
			mScrollAnimation.Stop();

			// Rerolls until the pick differs from the previous track. Since mTrackNumber starts at
			// 0, the first track is never row 0.
			int oldTrackNumer = mTrackNumber;
			do
			{
				mTrackNumber = mRandom.Next(mTracks.GetLength(0));

			} while (mTrackNumber == oldTrackNumer);

			mNowPlaying.Text = "Track " + (mTrackNumber + 1).ToString() + " ...";
			// Due in 1000 ms with period 0, so it fires once.
			mTimer.Change(1000, 0);
		}

		private void SetNowPlayingText(string text)
		{
			// Set text.
			mNowPlaying.Text = text;
			// Forces layout so ActualWidth measures the new text.
			mNowPlaying.UpdateLayout();

			// Inject into animation and update.
			double textWidth = mNowPlaying.ActualWidth;
			double scrollLength = 100 + textWidth;

			// "This.x" moves from 100 to -Text.Width with 33 pixels per
			// second; calculate the resulting duration in miliseconds.
			double speed = 33;
			// For text 230 px wide: 100 + 230 = 330 px, and 330 * 1000 / 33 = 10000 ms.
			double durationMs = (scrollLength * 1000) / speed;

			mScrollAnimation.Stop();
			mCanvasLeft.From = 100;
			mCanvasLeft.To = -textWidth;
			// The cast drops any fractional milliseconds.
			TimeSpan ts = new TimeSpan(0, 0, 0, 0, (int)durationMs);
			mCanvasLeft.Duration = new Duration(ts);
			mScrollAnimation.Begin();
		}

		private void Play_Click(object sender, RoutedEventArgs e)
		{		
			StartRandomTrack();

            Play.IsEnabled = false;
            Stop.IsEnabled = true;
            Next.IsEnabled = true;
        }

		private void Stop_Click(object sender, RoutedEventArgs e)
		{
			// Cancel the pending one-shot so music does not restart after Stop.
			mTimer.Change(Timeout.Infinite, Timeout.Infinite);
			mMusic.Stop();
			mScrollAnimation.Stop();
			mNowPlaying.Text = "Stopped ...";

            Play.IsEnabled = true;
            Stop.IsEnabled = false;
            Next.IsEnabled = false;
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
			StartRandomTrack();
        }
    }
}

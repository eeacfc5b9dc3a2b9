/*
 * Plays the shared media control's source on Android with an ExoPlayer inside a PlayerView.
 * Attaching an element builds the player first and then the media source; a source property change
 * rebuilds only the media. Commands from the element resume, suspend, play or pause playback. A
 * VAST tag wraps the source with an IMA ads loader. Player callbacks are mapped to the element's
 * state and error commands, and the system UI goes fullscreen when playback is ready and returns
 * when the player is released.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Audio;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Source.Hls;
using Com.Google.Android.Exoplayer2.Source.Hls.Playlist;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.Ext.Ima;
using Com.Google.Android.Exoplayer2.UI;
using Com.Google.Android.Exoplayer2.Upstream;
using Com.Google.Android.Exoplayer2.Video;
using Prism.Commands;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Core.Ui.Prism.Exceptions;
using Core.Ui.Prism.Views.Controls;
using Xamarin.Essentials;
using static Com.Google.Android.Exoplayer2.Audio.AudioAttributes;

using TrackGroupArray = Com.Google.Android.Exoplayer2.Source.TrackGroupArray;
using ExoPlayer = Com.Google.Android.Exoplayer2.SimpleExoPlayer;
using Uri = Android.Net.Uri;

[assembly: ExportRenderer(typeof(MediaPlayerControl), typeof(Droid.TV.Renderers.MediaPlayerControlRenderer))]

namespace Droid.TV.Renderers
{
	internal class MediaPlayerControlRenderer : ViewRenderer<MediaPlayerControl, FrameLayout>,
		IPlaybackPreparer, IPlayerEventListener
	{
		/// <summary>
		/// Used as the user agent only for ad requests; the stream itself uses the element's player
		/// agent.
		/// </summary>
		private const string UserAgent = "QuasaBex App/1.3.7";
		private readonly Context _ctx;

		private PlayerView _playerView;
		private ExoPlayer _player;
		private ImaAdsLoader _adsLoader;
		private IMediaSource _mediaSource;

		/// <summary>
		/// Gates the show_controller message so the controller is not shown before the player has
		/// first been ready.
		/// </summary>
		private bool _isPlayerReady;
		/// <summary>
		/// Set the first time the player reaches the ready state, so Ready is sent to the element
		/// only once per renderer.
		/// </summary>
		private bool _stopReadyFire;
		/// <summary>
		/// Last value from OnIsPlayingChanged; used when loading stops to choose between Playing
		/// and Paused.
		/// </summary>
		private bool _isPlaying;
		
		public MediaPlayerControlRenderer(Context ctx) : base(ctx)
		{
			_ctx = ctx;

			// This subscription stays until Dispose removes it.
			MessagingCenter.Subscribe<TvMainActivity>(this, "show_controller", _ =>
			{
				if (_isPlayerReady)
				{
					_playerView?.ShowController();
				}
			});
		}

		protected override void OnElementChanged(ElementChangedEventArgs<MediaPlayerControl> args)
		{
			base.OnElementChanged(args);

			// Detaching from an old element releases its player before a new one is built.
			if (args.OldElement != null)
			{
				ReleasePlayer();
			}
			if (args.NewElement != null)
			{
				// The PlayerView is created once and reused across element changes; only the
				// player is rebuilt.
				if (Control == null)
				{
					_playerView = new PlayerView(_ctx)
					{
						ResizeMode = AspectRatioFrameLayout.ResizeModeFit,
						Focusable = true
					};
					SetNativeControl(_playerView);
				}

				// Gives the shared control a command it can call to drive this renderer.
				Element.SendCommand = new DelegateCommand<MediaPlayerControl.PlayerCommand?>(OnReceiveCommand);

				// Order matters: PrepareMedia calls Prepare on the player that PreparePlayer
				// creates.
				PreparePlayer();
				PrepareMedia();
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			base.OnElementPropertyChanged(sender, args);
			// Only the source property causes a rebuild, and only while a player exists, so a
			// source change does not bring back a suspended player.
			if (args.PropertyName == MediaPlayerControl.SourceProperty.PropertyName && _player != null)
			{
				PrepareMedia();
			}
		}

		protected override void Dispose(bool disposing)
		{
			MessagingCenter.Unsubscribe<TvMainActivity>(this, "show_controller");
			ReleasePlayer();
			base.Dispose(disposing);
		}

		public static void ShowSystemUi()
		{
			const SystemUiFlags uiFlags = SystemUiFlags.Visible;
			Platform.CurrentActivity.Window.DecorView.SystemUiVisibility = uiFlags;
		}

		public static void HideSystemUi()
		{
			// Immersive sticky fullscreen; applied each time playback reaches the ready state.
			const SystemUiFlags uiFlags = SystemUiFlags.Fullscreen | SystemUiFlags.HideNavigation | SystemUiFlags.ImmersiveSticky;
			Platform.CurrentActivity.Window.DecorView.SystemUiVisibility = uiFlags;
		}

		private void PreparePlayer()
		{
			// Repeated calls keep the current player, so ResumePlayer can call this whether or not
			// the player was released.
			if (_player != null) return;

			ITrackSelectionFactory videoTrackSelectionFactory = new AdaptiveTrackSelection.Factory();
			TrackSelector trackSelector = new DefaultTrackSelector(_ctx, videoTrackSelectionFactory);
			_player = new SimpleExoPlayer.Builder(_ctx)
				.SetTrackSelector(trackSelector)
				.Build();

			// AutoPlay and ShowSeekbar are read only here, so later changes to them do not reach a
			// player that already exists.
			_player.PlayWhenReady = Element.AutoPlay;
			_player.AddListener(this);
			_playerView.Player = _player;
			_playerView.VideoSurfaceView.Visibility = ViewStates.Visible;
			// Keeps the last frame on screen while the player is reset, as during a re-prepare
			// after an error.
			_playerView.SetKeepContentOnPlayerReset(true);
			// Registers this renderer as the preparer, so the view's retry action calls
			// PreparePlayback.
			_playerView.SetPlaybackPreparer(this);
			_playerView.UseController = Element.ShowSeekbar;

			_playerView.RequestFocus();
		}

		private void ReleasePlayer()
		{
			if (_player != null)
			{
				ShowSystemUi();
				_player.Release();
				_player = null;

				// The view is kept, but its surface is hidden; PreparePlayer makes it visible
				// again.
				_playerView.VideoSurfaceView.Visibility = ViewStates.Gone;
				_adsLoader?.Release();
				_adsLoader = null;
			}
		}

		private void PrepareMedia()
		{
			// An empty source leaves the player unprepared.
			if (!string.IsNullOrEmpty(Element.Source))
			{
				Uri sourceUri = Uri.Parse(Element.Source);
				_mediaSource = BuildMediaSource(sourceUri, Element.MediaType, Element.PlayerAgent, Element.Referrer, Element.CustomHeader1);

				// Each preparation drops the previous ads loader, so ads start fresh for every
				// source; with no VAST tag, no loader is made.
				_adsLoader?.Release();
				_adsLoader = null;
				if (!string.IsNullOrEmpty(Element.VastTag))
				{
					_adsLoader = new ImaAdsLoader(_ctx, Uri.Parse(Element.VastTag));
				}

				if (_adsLoader != null)
				{

					var adDataSourceFactory = new DefaultHttpDataSourceFactory(UserAgent);

					// The content source is wrapped so the IMA loader can place ads in the player
					// view.
					IMediaSource mediaSourceWithAds = new Com.Google.Android.Exoplayer2.Source.Ads.AdsMediaSource(
						_mediaSource,
						adDataSourceFactory,
						_adsLoader,
						_playerView);

					// The loader is bound to the player before Prepare is called.
					_adsLoader.SetPlayer(_player);
					_player.Prepare(mediaSourceWithAds, false, false);
					return;
				}
				_player.Prepare(_mediaSource, false, false);
			}
		}

		private IMediaSource BuildMediaSource(Uri uri, string mimeType, string playerUserAgent, string referer, string customHeader)
		{
			var dataSourceFactory = new DefaultHttpDataSourceFactory(playerUserAgent);
			if (!string.IsNullOrEmpty(referer))
			{
				dataSourceFactory.DefaultRequestProperties.Set("Referer", referer);
			}
			if (!string.IsNullOrEmpty(customHeader))
			{
				// Splits at the first colon only. For example, "X-Token: a:b" gives the name
				// "X-Token" and the value " a:b", with its leading space kept. A header without a
				// colon is ignored.
				var parts = customHeader.Split(':', 2);
				if (parts.Length > 1)
				{
					dataSourceFactory.DefaultRequestProperties.Set(parts[0], parts[1]);
				}
			}

			// Only exact MIME matches choose HLS or DASH; any other value, null included, falls
			// back to a progressive source.
			if (mimeType == "application/vnd.apple.mpegurl")
			{
				var hlsMediaSourceFactory = new HlsMediaSource.Factory(dataSourceFactory);
				hlsMediaSourceFactory.SetLoadErrorHandlingPolicy(new MyExoLoadErrorHandlingPolicy());
				return hlsMediaSourceFactory.CreateMediaSource(uri);
			}
			if (mimeType == "application/dash")
			{
				return new Com.Google.Android.Exoplayer2.Source.Dash.DashMediaSource.Factory(dataSourceFactory).CreateMediaSource(uri);
			}

			return new Com.Google.Android.Exoplayer2.Source.ProgressiveMediaSource.Factory(dataSourceFactory)
				.CreateMediaSource(uri);
		}

		/// <summary>
		/// A null command or one not listed is ignored.
		/// </summary>
		private void OnReceiveCommand(MediaPlayerControl.PlayerCommand? playerCommand)
		{
			switch (playerCommand)
			{
				case MediaPlayerControl.PlayerCommand.ResumePlayer:
				{
					// Rebuilds the player if SuspendPlayer released it, turns playback on and
					// re-prepares the current source.
					PreparePlayer();
					_player.PlayWhenReady = true;
					_playerView.Visibility = ViewStates.Visible;
					PrepareMedia();
					break;
				}
				case MediaPlayerControl.PlayerCommand.SuspendPlayer:
				{
					ReleasePlayer();
					break;
				}
				case MediaPlayerControl.PlayerCommand.Play:
				{
					// Play and Pause only switch PlayWhenReady, and they do nothing while the
					// player is released.
					_player?.PlayWhenReady = true;
					break;
				}
				case MediaPlayerControl.PlayerCommand.Pause:
				{
					_player?.PlayWhenReady = false;
					break;
				}
			}
		}

		/// <summary>
		/// Called by the PlayerView's retry control to retry the current preparation.
		/// </summary>
		public void PreparePlayback()
		{
			_player?.Retry();
		}

		/// <summary>
		/// Walks the whole cause chain, so a BehindLiveWindowException nested at any depth counts.
		/// </summary>
		private static bool IsBehindLiveWindow(ExoPlaybackException e)
		{
			if (e.Type != ExoPlaybackException.TypeSource)
			{
				return false;
			}
			var cause = e.SourceException;
			while (cause != null)
			{
				if (cause is BehindLiveWindowException)
				{
					return true;
				}
				cause = cause.Cause;
			}
			return false;
		}

		public void OnIsPlayingChanged(bool isPlaying)
		{
			_isPlaying = isPlaying;
			// The state command fires on every change, not only when the state differs from
			// before.
			Element.CurrentState = isPlaying ? MediaPlayerControl.PlayerState.Playing : MediaPlayerControl.PlayerState.Paused;
			Element.OnPlayerStateChanged?.Execute(Element.CurrentState);
		}

		public void OnLoadingChanged(bool isLoading)
		{
			if (isLoading)
			{
				// is FIRST loading
				if (string.IsNullOrEmpty(Element.VastTag) && Element.CurrentState == MediaPlayerControl.PlayerState.Ready)
				{
					// Opening is reported only with no VAST tag and the state still Ready; with
					// ads, or from any other state, the state is Loading.
					Element.CurrentState = MediaPlayerControl.PlayerState.Opening;
				}
				else
				{
					Element.CurrentState = MediaPlayerControl.PlayerState.Loading;
				}
			}
			else
			{
				// When loading stops, the state goes back to Playing or Paused according to the
				// last playing flag.
				Element.CurrentState = _isPlaying ? MediaPlayerControl.PlayerState.Playing : MediaPlayerControl.PlayerState.Paused;
			}
			Element.OnPlayerStateChanged?.Execute(Element.CurrentState);
		}

		public void OnPlaybackParametersChanged(PlaybackParameters playbackParameters)
		{
			
		}

		public void OnPlaybackSuppressionReasonChanged(int playbackSuppressionReason)
		{
		}

		/// <summary>
		/// Behind-live-window errors and HLS reset or stuck errors are reported and then the same
		/// source is prepared again with position and state reset. Every other error is only
		/// reported, and playback stays stopped.
		/// </summary>
		public void OnPlayerError(ExoPlaybackException e)
		{
			if (IsBehindLiveWindow(e))
			{
				Element.OnError?.Execute(new PlaybackException(e.SourceException.Message ?? e.Message, e, true) { ErrorCode = "BLWE" });
				_player.Prepare(_mediaSource, true, true);
			}
			else if (e.InnerException is HlsPlaylistTrackerPlaylistResetException)
			{
				Element.OnError?.Execute(new PlaybackException(e.SourceException.Message ?? e.Message, e, true) { ErrorCode = "HLS_RESET" });
				_player.Prepare(_mediaSource, true, true);
			}
			else if (e.InnerException is HlsPlaylistTrackerPlaylistStuckException)
			{
				Element.OnError?.Execute(new PlaybackException(e.SourceException.Message ?? e.Message, e, true) { ErrorCode = "HLS_STUCK"});
				_player.Prepare(_mediaSource, true, true);
			}
			else if (e.Type == ExoPlaybackException.TypeSource)
			{
				// For example, the message "Response code: 404" gives the code HTTP_404; a message
				// without that prefix is appended as it is.
				var fail = e.SourceException.Message ?? e.Message;
				Element.OnError?.Execute(new PlaybackException(fail, e)
				{
					ErrorCode = "HTTP_" + fail.Replace("Response code: ", "", StringComparison.InvariantCultureIgnoreCase),
					DisplayError = "Stream Offline"
				});
			}
			else if (e.Type == ExoPlaybackException.TypeRenderer)
			{
				Element.OnError?.Execute(new PlaybackException(e.RendererException.Message, e)
				{
					DisplayError = "Render Error"
				});
			}
			else if (e.Type == ExoPlaybackException.TypeUnexpected)
			{
				Element.OnError?.Execute(new PlaybackException(e.UnexpectedException.Message, e)
				{
					DisplayError = "Unexpected Error"
				});
			}
			else if (e.Type == ExoPlaybackException.TypeOutOfMemoryError)
			{
				Element.OnError?.Execute(new PlaybackException(e.OutOfMemoryError.Message, e)
				{
					DisplayError = "Error: OOM"
				});
			}
			else
			{
				Element.OnError?.Execute(new PlaybackException(e.Message, e)
				{
					DisplayError = "Unknown playback issue"
				});
			}
		}

		/// <summary>
		/// playWhenReady is not used, and the idle state is ignored.
		/// </summary>
		public void OnPlayerStateChanged(bool playWhenReady, int playbackState)
		{
			switch (playbackState)
			{
				case Com.Google.Android.Exoplayer2.Player.StateBuffering:
					Element.CurrentState = MediaPlayerControl.PlayerState.Buffering;
					Element.OnPlayerStateChanged?.Execute(MediaPlayerControl.PlayerState.Buffering);
					break;
				// Each ready transition hides the system UI, but the Ready command fires only the
				// first time, and CurrentState is not changed here.
				case Com.Google.Android.Exoplayer2.Player.StateReady:
					_isPlayerReady = true;
					HideSystemUi();
					if (!_stopReadyFire)
					{
						_stopReadyFire = true;
						Element.OnPlayerStateChanged?.Execute(MediaPlayerControl.PlayerState.Ready);
					}
					break;
				// Ended raises the command but leaves CurrentState unchanged.
				case Com.Google.Android.Exoplayer2.Player.StateEnded:
					Element.OnPlayerStateChanged?.Execute(MediaPlayerControl.PlayerState.Ended);
					break;
			}
		}

		public void OnPositionDiscontinuity(int reason)
		{
		}

		public void OnRepeatModeChanged(int repeatMode)
		{
		}

		public void OnSeekProcessed()
		{
		}

		public void OnShuffleModeEnabledChanged(bool shuffleModeEnabled)
		{
		}

		public void OnTimelineChanged(Com.Google.Android.Exoplayer2.Timeline timeline, int reason)
		{
		}

		public void OnTracksChanged(TrackGroupArray trackGroups, TrackSelectionArray trackSelections)
		{
		}
	}
}

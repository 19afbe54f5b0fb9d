/*
 * Internal contract for platform-specific pieces: it builds a native platform configuration from
 * client settings, creates a token client, sets popup gravity on a native API client handle, and
 * loads player stats, which are handed to a callback together with a status code.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using System;
using GooglePlayGames;

namespace GooglePlayGames {
  internal interface IClientImpl {
    GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

    GooglePlayGames.TokenClient CreateTokenClient(bool reset);

    void SetGravityForPopups(System.IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);

    void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
  }
}

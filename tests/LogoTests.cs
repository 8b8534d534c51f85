/*
 * Tests the ads at startup of scene 0. An interstitial must always show, a banner must show only
 * for a server answer of exactly "true", and scene 1 must come when the ad is closed or when
 * enough time has passed. Serve runs a one-request HTTP server on a free loopback port and points
 * WWW_SERVER at it. Dispose closes the server and clears the variable before Play's cleanup.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class LogoTests : Play, IDisposable
{
    readonly HttpListener server = new HttpListener();

    /// <summary>
    /// The ads server's stand-in on this machine, answering body.
    /// </summary>
    void Serve(string body)
    {
        // Port 0 lets the system pick a free port, which is released at once so the HttpListener
        // can take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/vrminecart/");
        server.Start();
        // The thread answers only the first request that comes in.
        new Thread(() =>
        {
            HttpListenerContext context = server.GetContext();
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }).Start();
        Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
    }

    [Theory]
    [InlineData("true", true)]
    [InlineData("true\n", false)]
    public void The_banner_shows_only_when_the_server_answers_true_and_closing_the_ad_opens_the_menu(string answer, bool banner)
    {
        Serve(answer);
        Scenes.Start();
        Engine.Play(0.5f);

        Assert.Contains("App opened: Opened", GoogleAnalyticsV4.events);
        Assert.Contains("ad: interstitial shown", Output);
        Assert.Equal(banner, Output.Contains("ad: banner shown at Top"));

        InterstitialAd.shown.Close();
        Engine.Step();
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void The_menu_opens_after_the_logos_rounds_when_the_ad_is_not_closed()
    {
        // With no server set and the ad never closed, the scene can only change with time: it is
        // still scene 0 after 5 seconds and scene 1 after 20.
        Environment.SetEnvironmentVariable("WWW_SERVER", null);
        Look(0, 90, 0);
        Scenes.Start();
        Engine.Play(5);
        Assert.Equal(0, Engine.scene);

        Engine.Play(15);

        Assert.Equal(1, Engine.scene);
        Assert.Single(Output.Split('\n'), line => line == "ad: interstitial shown");
        Assert.Contains("ad: banner hidden", Output);
    }

    /// <summary>
    /// Hides Play.Dispose. Because this class lists IDisposable again, xUnit's call through the
    /// interface reaches this method.
    /// </summary>
    public new void Dispose()
    {
        server.Close();
        Environment.SetEnvironmentVariable("WWW_SERVER", null);
        base.Dispose();
    }
}

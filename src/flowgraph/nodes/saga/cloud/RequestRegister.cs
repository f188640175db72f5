/*
 * Graph node that registers a new player through the shared UnifiedRequest batcher. start clears
 * PlayerInfo, gathers name, password and email from connected inputs or from defaults, then
 * appends a Register request with those fields and sends it. The reply callback hands the Register
 * part of the output to OnResult, which saves the returned identity in PlayerInfo and publishes it
 * on the string outputs.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using System.Security.Cryptography;
using flowgraph.variables;
using AE;

namespace flowgraph.nodes.saga.cloud {
	[Serializable, FlowgraphOutput("playerId", AnchorType.String), FlowgraphOutput("userName", AnchorType.String), FlowgraphOutput("userId", AnchorType.String), FlowgraphOutput("OnRegisterFailed", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("userName", AnchorType.String), FlowgraphInput("userPassword", AnchorType.String), FlowgraphInput("userEmail", AnchorType.String), FlowgraphOutput("OnRegisterSuccess", AnchorType.Event), FlowgraphOutput("error", AnchorType.String)]
	public class RequestRegister : Node {

		public bool reset;
		global::RequestRegister request;
		public RequestRegister() {

		}
		public void Sync() {
            this.start();
		}
		public override void start() {
			base.start();
			// PlayerInfo is cleared before the request is built, so this happens even if
			// registration later fails.
			PlayerInfo.sharedInstance.Clear();
			// An unconnected userName falls back to the device's unique identifier; an unconnected
			// password or email is sent as an empty string.
			string userName = hasInput("userName") ? this.getInputString("userName", null) : SystemInfo.deviceUniqueIdentifier;
            string userPassword = hasInput("userPassword") ? this.getInputString("userPassword", null) : string.Empty;
            string userEmail = hasInput("userEmail") ? this.getInputString("userEmail", null) : string.Empty;
            UserPrefs.rewind();
            UnifiedRequest.Instance.AppendRequest(RequestMode.Register);
            UnifiedRequest.Instance.AppendInputField(InputParam.PlayerName, userName);
            UnifiedRequest.Instance.AppendInputField(InputParam.PlayerPassword, userPassword);
            UnifiedRequest.Instance.AppendInputField(InputParam.PlayerMail, userEmail);
            UnifiedRequest.Instance.AppendInputField(InputParam.PlayerReset, false);
            UnifiedRequest.Instance.Send(delegate (UnifiedRequest.Output data) {
                // A reply after the node stopped is ignored; end runs before OnResult fires either
                // event.
                if(this.isRunning) {
                    this.end();
                    this.OnResult(data.Register);
                }
            });
		}
        private void OnResult(global::RequestRegister.RegisterResult registerData) {
            // A null Register result counts as failure; otherwise the three values are saved first
            // and then written to the outputs as strings.
            if(registerData != null) {
                PlayerInfo.sharedInstance.userName = registerData.UserName;
                PlayerInfo.sharedInstance.playerId = registerData.PlayerId;
                PlayerInfo.sharedInstance.userId = registerData.UserId;
                PlayerInfo.sharedInstance.Save();
                this.setValue("playerId", PlayerInfo.sharedInstance.playerId.ToString());
                this.setValue("userId", PlayerInfo.sharedInstance.userId.ToString());
                this.setValue("userName", PlayerInfo.sharedInstance.userName.ToString());
                this.SyncVia("OnRegisterSuccess");
            } else {
                GameConsole.LogError("Request register returned NULL!");
                this.SyncVia("OnRegisterFailed");
            }

        }
    }
}

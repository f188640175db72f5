/*
 * Graph node that downloads localized texts page by page and adds them to LanguageAsset. Sync
 * reloads PlayerInfo, resets the page count and takes the last language update date as the
 * starting point. start batches a LocalizedLanguage request with that date. OnAEResult stores the
 * server's new date, then either calls start again for the next page or reports the page total and
 * fires OnSuccess.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using AE;
using flowgraph.variables;

namespace flowgraph.nodes.saga.cloud {
    using Convert = Saga.Utils.Convert;
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphOutput("OnSuccess", AnchorType.Event)]
    public class RequestLanguage : Node {

		global::RequestLanguage request;
        string lastdate;
        /// <summary>
        /// Zero-based index of the page being fetched; after the last page, langPageIdx + 1 is the
        /// number of pages downloaded, so three pages log 3.
        /// </summary>
        int langPageIdx;
        public RequestLanguage() {

        }
        /// <summary>
        /// Sync prepares and logs the date, then starts the request.
        /// </summary>
        public void Sync() {
            // The saved player data is reloaded first, so the date read next is the last one
            // saved.
            PlayerInfo.sharedInstance.Load();
            this.langPageIdx = 0;
			this.lastdate = Convert.toString(PlayerInfo.sharedInstance.clientInfo.LastLangDateTime);
            if(this.lastdate == Convert.toString(DateTime.MinValue)) {
                UnityEngine.Debug.LogErrorFormat("Last LocalLang ClientInfo Date WAS MIN");
            }
			GoogleAnaliticsComponent.Instance.LogEvent("debug_stats", "strings_update_date", this.lastdate, 0L);
            this.start();
        }
		public override void start () {
			base.start ();
            UnifiedRequest.Instance.AppendRequest(RequestMode.LocalizedLanguage);
            // The date sent is the one read at Sync, then the one saved by each later page.
            UnifiedRequest.Instance.AppendInputField(InputParam.LangInput, new LangInput(new int[1], this.lastdate));
            UnifiedRequest.Instance.Send(this.OnAEResult);
		}
        public void OnAEResult(UnifiedRequest.Output data) {
			if(this.isRunning) {
                // end runs before any restart, so each further page begins the node afresh through
                // start.
                this.end();
                if(data.LanguageOutput != null) {
                    // Only the lang_en texts of the reply are added.
                    LanguageAsset.Instance.AddTexts(data.LanguageOutput.lang_en);
                    string lastRequestDate = data.LanguageOutput.lastDateUpdated;
					PlayerInfo.sharedInstance.clientInfo.LastLangDateTime = Convert.toDateTime(lastRequestDate, PlayerInfo.GetServerTime());
                    PlayerInfo.sharedInstance.Save();
                    // The server asks for another page; the request is sent again from the date
                    // just saved and the index grows by one.
                    if(data.LanguageOutput.repeatRequest) {
						this.langPageIdx++;
						this.lastdate = Convert.toString(PlayerInfo.sharedInstance.clientInfo.LastLangDateTime);
						this.start();
					} else {
                        GoogleAnaliticsComponent.Instance.LogEvent("debug_stats", "strings_downloaded_pages", Convert.toString(this.langPageIdx + 1), 0L);
                        PlayerInfo.sharedInstance.Save();
                        this.SyncVia("OnSuccess");
                    }
                } else {
                    // A reply with no language output fires OnFailed; dates saved from earlier
                    // pages are kept.
                    this.SyncVia("OnFailed");
                }
            }
        }
    }
}

/*
 * Graph node that prepares a battle by batching EnterQuest, Explore, PlayerInventory and
 * PlayerParty requests into one UnifiedRequest send, with the player, quest and encounter ids
 * taken from the string inputs. The reply callback builds the battleInfo output from the Explore
 * result plus the player's items and squad units.
 */
using flowgraph;
using InitializationPhasing;
using System;
using UnityEngine;
using Saga;
using flowgraph.variables;
using AE;

namespace flowgraph.nodes.saga.cloud {
    [Serializable, FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphInput("floor", AnchorType.Integer), FlowgraphOutput("battleInfo", AnchorType.Other), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("playerId", AnchorType.String), FlowgraphInput("questId", AnchorType.String), FlowgraphInput("subQuestId", AnchorType.String)]
    public class RequestSpecificBattle : Node {
        public RequestSpecificBattle() {

        }
        public void Sync() {
            this.start();
        }
        public override void start() {
            base.start();
            var Unified = UnifiedRequest.Instance;
            Unified.AppendRequest(RequestMode.EnterQuest);
            Unified.AppendRequest(RequestMode.Explore);
            Unified.AppendRequest(RequestMode.PlayerInventory);
            Unified.AppendRequest(RequestMode.PlayerParty);
            Unified.AppendInputField(InputParam.PlayerID, this.getInputString("playerId", null));
            Unified.AppendInputField(InputParam.QuestID, this.getInputString("questId", null));
            // The subQuestId input is sent as the EncounterID field.
            Unified.AppendInputField(InputParam.EncounterID, this.getInputString("subQuestId", null));
            Unified.Send(this.OnAEOutput);
        }
        /// <summary>
        /// The inventory items and squad units are attached to the Explore battle info object
        /// itself before that object is output.
        /// </summary>
        private void OnAEOutput(UnifiedRequest.Output data) {
            this.end();
            BattleInfo battleInfo = data.Explore.battleInfo;
            battleInfo.PlayerItems = data.Inventory.items;
            battleInfo.PlayerUnits = data.Squad.units;
            this.setValue("battleInfo", battleInfo);
            this.SyncVia("OnSuccess");
        }
        private void OnRequestFinished(SagaRequest request) {
            
        }
    }
}

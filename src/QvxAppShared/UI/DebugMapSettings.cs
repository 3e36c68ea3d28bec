/*
 * Builds a settings panel for map rendering and debug options, and keeps each control in step with
 * the shared QvxApp.Settings.Maps values. GetLayout creates all controls and arranges them into
 * three group boxes plus the DEM layout, then calls UpdateUI. UpdateUI loads the current settings
 * into the controls and only afterwards attaches the change handlers. Each handler writes its
 * control's value back to the settings. It then either passes render-loop flags to
 * QvxApp.MapsManager.DoCmd so the map reacts, or shows a one-time restart notice for settings that
 * need the app restarted.
 */
using System;

using Eto.Forms;

using SylaNor.Maps;
using World = SylaNor.Maps.World;
using LanraVia.Localization;

namespace QvxAppShared.UI
{
    /// <summary>
    /// The controls are held as fields so UpdateUI and the handlers can reach the instances
    /// GetLayout created; GetLayout must run before any other member, or those fields are still
    /// null.
    /// </summary>
    public class DebugMapSettings
    {
        CheckBox chkDebugNoTileupdate;
        CheckBox chkDebugRects;
        CheckBox chkDebugLightshader;
        CheckBox chkDebugNoLevelChange;
        CheckBox chkQuality;
        CheckBox chkDebugShader150;

        NumericStepper numTextureSize;
        NumericStepper numScaleFactor;
        NumericStepper numLevelOffset;
        NumericStepper numTileSegments;
        NumericStepper numFixedLevel;
        NumericStepper numMaxJobs;
        NumericStepper numMultipassSamples;

        /// <summary>
        /// Set once the restart notice for the new-shader checkbox has been shown, so later toggles
        /// on the same instance stay silent; restartmessage2 does the same for the multipass sample
        /// count.
        /// </summary>
        bool restartmessage1;
        bool restartmessage2=false;
        public TableLayout GetLayout()
        {
            // One fixed label width keeps the steppers in every labelled row aligned.
            int labelwidth = 150;

            // Steps of 0.1 from 0.1 to 3 with one decimal place, so one click on 1.0 gives 1.1.
            numScaleFactor = new NumericStepper { Increment = 0.1, MinValue = 0.1, MaxValue = 3, DecimalPlaces = 1 };
            StackLayout slayout = StandardLayouts.Stack(new Label { Text = AppResources.MapSettingGlobalScalefactor, Width = labelwidth }, numScaleFactor);

            // Zero to eight samples in whole steps; changing it asks for an app restart instead of
            // sending a render command.
            numMultipassSamples = new NumericStepper { Increment = 1, MinValue = 0, MaxValue = 8 };
            StackLayout mlayout = StandardLayouts.Stack(new Label { Text = AppEnvironmentFactory.LocalizeString("camera_multipass_samples"), Width = labelwidth }, numMultipassSamples);


            // Range -6 to 6 in whole steps; the handler casts the value to int.
            numLevelOffset = new NumericStepper { Increment = 1, MinValue = -6, MaxValue = 6 };
            StackLayout slayout2 = StandardLayouts.Stack(new Label { Text = AppEnvironmentFactory.LocalizeString("ez_map_settings___level_offset_up_down_when_zoomin_"), Width = labelwidth }, numLevelOffset);
            slayout2.ToolTip = AppEnvironmentFactory.LocalizeString("ez_map_settings___level_offset_up_down_when_zoomin__tooltip");

            GroupBox mapsettings = new GroupBox
            {
                Text = AppEnvironmentFactory.LocalizeString("ez_map_settings___tiles_and_camera_general"),
                Content = StandardLayouts.Spacy(slayout, slayout2, mlayout, 3)
                
            };
            // Steps of 128 from 128 to 1024 give eight choices: 128, 256, 384 and so on up to
            // 1024.
            numTextureSize = new NumericStepper { Increment = 128, MinValue = 128, MaxValue = 1024 };
            StackLayout slayout1 = StandardLayouts.Stack(new Label { Text = AppResources.MapSettingTextureSize, Width = labelwidth }, numTextureSize);

            numTileSegments = new NumericStepper { Increment = 1, MinValue = 4, MaxValue = 32 };
            StackLayout slayout3 = StandardLayouts.Stack(new Label { Text = AppResources.MapSettingMeshTessellation, Width = labelwidth }, numTileSegments);

            // The controls are created here, before the groups below take them.
            chkDebugRects = new CheckBox { Text = AppResources.MapSettingDebugLines };
            chkDebugShader150 = new CheckBox { Text = AppResources.MapSettingNewShaders };
            chkDebugNoTileupdate = new CheckBox { Text = AppResources.MapSettingDebugLoadnewtiles };
            chkDebugNoLevelChange = new CheckBox { Text = AppResources.MapSettingDebugLockvisLevel };
            chkDebugLightshader = new CheckBox { Text = AppResources.MapSettingDebugLightShader };
            chkQuality = new CheckBox { Text = AppResources.MapSettingTexturequality };
            // Between 1 and 16 concurrent tile jobs, so the setting can never be zero.
            numMaxJobs = new NumericStepper { Increment = 1, MinValue = 1, MaxValue = 16 };
            StackLayout slayout4 = StandardLayouts.Stack(new Label { Text = AppEnvironmentFactory.LocalizeString("ez_map_settings___concurrent_tile_jobs"), Width = labelwidth }, numMaxJobs);

            GroupBox rendersettings = new GroupBox
            {
                Text = AppEnvironmentFactory.LocalizeString("ez_map_settings___tiles_and_render"),
                Content = StandardLayouts.Spacy(chkQuality, slayout1, slayout3, chkDebugShader150, chkDebugLightshader, 3)
            };

            GroupBox debugsettings = new GroupBox
            {
                Text = AppEnvironmentFactory.LocalizeString("ez_map_settings___debug_options"),
                Content = StandardLayouts.Spacy(chkDebugNoTileupdate, chkDebugRects, chkDebugNoLevelChange, slayout4,3)
            };

            // Whatever change the DEM layout reports through this callback, the mesh is marked
            // dirty, regardless of the two arguments passed in.
            var demsettings = QvxApp.Settings.Maps.Dem.GetLayout(new Action<object, object>((s, v) =>
            {
                //automatically reload tiles! a bit dangerous.
                QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.MeshDirty);

            }));

            // Runs only after every control exists, since UpdateUI reads and hooks each one of
            // them.
            UpdateUI();
            return StandardLayouts.Rows(StandardLayouts.Label(AppResources.MapSettingsGroup),
                    mapsettings,
                    rendersettings,
                    debugsettings,
                    demsettings);

        }
        /// <summary>
        /// Values are assigned before any handler is attached, so loading the settings neither
        /// writes them back nor sends a render command.
        /// </summary>
        void UpdateUI()
        {

            // The checkbox shows the inverse of AutoCreateTiles: checked means new tiles are not
            // created.
            chkDebugNoTileupdate.Checked = !QvxApp.Settings.Maps.TestDebug.AutoCreateTiles;
            chkDebugNoLevelChange.Checked = QvxApp.Settings.Maps.TestDebug.NoLevelChange;
            chkDebugRects.Checked = QvxApp.Settings.Maps.TestDebug.DebugRects;
            
            chkDebugShader150.Checked = QvxApp.Settings.Maps.UseShader150;
            chkQuality.Checked = QvxApp.Settings.Maps.TextureQualityLinear;
            numTextureSize.Value = QvxApp.Settings.Maps.TextureSizeOld;
            // UserScaleFactor is widened to double for the stepper and narrowed back to float in
            // NumScaleFactor_ValueChanged.
            numScaleFactor.Value = (double)QvxApp.Settings.Maps.UserScaleFactor;

            numLevelOffset.Value = QvxApp.Settings.Maps.TestDebug.LevelOffset;
            numMaxJobs.Value = QvxApp.Settings.Maps.MaxConcurrentTileJobs;

            numMultipassSamples.Value = QvxApp.Settings.Maps.MultipassSamples;

            chkDebugLightshader.Checked = QvxApp.Settings.Maps.TextureLightShader;

            // Calling UpdateUI again on the same controls would attach each handler a second time.
            chkDebugNoTileupdate.CheckedChanged += ChkDebugNoTileupdate_CheckedChanged;
            chkDebugNoLevelChange.CheckedChanged += ChkDebugNoLevelChange_CheckedChanged;

            chkDebugRects.CheckedChanged += ChkDebugRects_CheckedChanged;
            chkDebugLightshader.CheckedChanged += ChkDebugLightshader_CheckedChanged;
            chkQuality.CheckedChanged += ChkQuality_CheckedChanged;
            chkDebugShader150.CheckedChanged += ChkDebugShader150_CheckedChanged;
            numTextureSize.ValueChanged += NumTextureSize_ValueChanged;
            numScaleFactor.ValueChanged += NumScaleFactor_ValueChanged;
            numLevelOffset.ValueChanged += NumLevelOffset_ValueChanged;
            numMaxJobs.ValueChanged += NumMaxJobs_ValueChanged;
            numMultipassSamples.ValueChanged += NumMultipassSamples_ValueChanged;

        }

        private void ChkDebugLightshader_CheckedChanged(object sender, EventArgs e)
        {
            // Sends LayerDirty, whereas texture size, job count and texture quality send
            // RedrawAllTiles.
            QvxApp.Settings.Maps.TextureLightShader = chkDebugLightshader.Checked.Value;
            QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.LayerDirty);
        }

        private void NumTextureSize_ValueChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.TextureSizeOld = (int)numTextureSize.Value;
            QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.RedrawAllTiles);
        }

        private void NumMaxJobs_ValueChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.MaxConcurrentTileJobs = (int)numMaxJobs.Value;
            QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.RedrawAllTiles);
        }

        void NumScaleFactor_ValueChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.UserScaleFactor = (float)numScaleFactor.Value;
            // The two flags are combined with bitwise OR, so one command carries both the scale
            // change and the dash settings change.
            QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.ScaleFactorChanged | World.eRenderLoopFlags.DashSettingsChanged);
        }

        void NumLevelOffset_ValueChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.TestDebug.LevelOffset = (int)numLevelOffset.Value;
            QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.UpdateVisibleTiles);
        }

        void ChkDebugNoTileupdate_CheckedChanged(object sender, EventArgs e)
        {
            // Inverted again here to match the mapping in UpdateUI.
            QvxApp.Settings.Maps.TestDebug.AutoCreateTiles = !chkDebugNoTileupdate.Checked.Value;
            // Only re-enabling tile creation sends UpdateVisibleTiles; checking the box just
            // stores the setting.
            if (QvxApp.Settings.Maps.TestDebug.AutoCreateTiles)
                QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.UpdateVisibleTiles);
        }

        void ChkDebugNoLevelChange_CheckedChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.TestDebug.NoLevelChange = chkDebugNoLevelChange.Checked.Value;
            // Only unlocking the level sends UpdateVisibleTiles; locking it sends nothing.
            if (!QvxApp.Settings.Maps.TestDebug.NoLevelChange)
                QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.UpdateVisibleTiles);
        }


        void ChkQuality_CheckedChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.TextureQualityLinear = chkQuality.Checked.Value;
            QvxApp.MapsManager.DoCmd(World.eRenderLoopFlags.RedrawAllTiles);
        }

        private void ChkDebugRects_CheckedChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.TestDebug.DebugRects = chkDebugRects.Checked.Value;
            // When Active is null, only the stored setting changes and no map is updated.
            QvxApp.MapsManager.Active?.SetDebugRectSetting(chkDebugRects.Checked.Value);
        }

        private void ChkDebugShader150_CheckedChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.UseShader150 = chkDebugShader150.Checked.Value;
            // The setting is stored on every toggle, but the restart notice appears at most once
            // per instance.
            if (!restartmessage1)
                Helper.ShowMessage(string.Format(LanraVia.Localization.AppResources.PleaseRestartAppSetting, AppEnvironmentFactory.LocalizeString("camera___map_tiles_new_shader")), MessageBoxType.Information);

            restartmessage1 = true;
        }

        private void NumMultipassSamples_ValueChanged(object sender, EventArgs e)
        {
            QvxApp.Settings.Maps.MultipassSamples = (int)numMultipassSamples.Value;
            // PleaseRestartAppSetting is formatted with the localized setting name, and like the
            // shader notice it shows only once per instance.
            if (!restartmessage2)
                Helper.ShowMessage(string.Format(LanraVia.Localization.AppResources.PleaseRestartAppSetting, AppEnvironmentFactory.LocalizeString("camera_multipass_samples")), MessageBoxType.Information);

            restartmessage2 = true;
        }

      

    }


}

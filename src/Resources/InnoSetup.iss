; Test installer built by Install Designer around the page you designed.
; The lines marked IMPORTANT! are the ones to copy into your own script.
[Setup]
AppName=Install Designer Example
AppVersion=1.0
DefaultDirName={tmp}\Install Designer Example
OutputDir=@OUTPUT_DIR@
OutputBaseFilename=Example
PrivilegesRequired=lowest
Uninstallable=yes

[Code]
// IMPORTANT! the script with your page
#include "@INCLUDE_FILE@"

procedure InitializeWizard();
begin
  // IMPORTANT! creates your page
  @CUSTOM_PAGE_FUNCTIONS@
end;

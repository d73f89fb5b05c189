; Test installer built by Install Designer around the dialog you designed.
; The lines marked IMPORTANT! are the ones to copy into your own script.
Unicode true
Name "Install Designer Example"
OutFile "@OUTPUT_DIR@Example.exe"
InstallDir "$TEMP\Install Designer Example"
RequestExecutionLevel user

!include "MUI2.nsh"
!include "nsDialogs.nsh" ; IMPORTANT! nsDialogs is needed by the dialog
!include "LogicLib.nsh" ; IMPORTANT! LogicLib is needed by the dialog
!include "WinMessages.nsh" ; IMPORTANT! WinMessages is needed by the dialog

!include "@INCLUDE_FILE@" ; IMPORTANT! the script with your dialog

!insertmacro MUI_PAGE_WELCOME
@CUSTOM_PAGE_FUNCTIONS@ ; IMPORTANT! shows your dialog as a page
!insertmacro MUI_PAGE_INSTFILES
!insertmacro MUI_UNPAGE_CONFIRM
!insertmacro MUI_UNPAGE_INSTFILES

!insertmacro MUI_LANGUAGE "English"

Section "Example"
  SetOutPath "$INSTDIR"
  WriteUninstaller "$INSTDIR\Uninstall.exe"
SectionEnd

Section "Uninstall"
  Delete "$INSTDIR\Uninstall.exe"
  RMDir "$INSTDIR"
SectionEnd

/*
 * Collects, for one file path and one Windows identity, which file system rights the file's access
 * rules allow and which they deny for that identity's user account and for each of its groups. The
 * constructor reads all access rules, both explicit and inherited, as security identifiers. It
 * keeps only rules whose SID is the user's or one of the group SIDs, and for each such rule sets
 * one allow or deny flag per right wherever cw(right, rule) returns true. Flags only go from false
 * to true, so the result is the union over all matching rules and does not depend on rule order.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

internal sealed partial class FileAccessInspector {
    /// <summary>
    /// One flag per FileSystemRights member, filled from Allow rules. Each starts false and becomes
    /// true once any Allow rule for the user or one of the groups makes cw return true for that
    /// right. The fields are readonly, so they are fixed once construction ends.
    /// </summary>
    private readonly bool allowAppendData;
    private readonly bool allowChangePermissions;
    private readonly bool allowCreateDirectories;
    private readonly bool allowCreateFiles;
    private readonly bool allowDelete;
    private readonly bool allowDeleteSubdirectoriesAndFiles;
    private readonly bool allowExecuteFile;
    private readonly bool allowFullControl;
    private readonly bool allowListDirectory;
    private readonly bool allowModify;
    private readonly bool allowRead;
    private readonly bool allowReadAndExecute;
    private readonly bool allowReadAttributes;
    private readonly bool allowReadData;
    private readonly bool allowReadExtendedAttributes;
    private readonly bool allowReadPermissions;
    private readonly bool allowSynchronize;
    private readonly bool allowTakeOwnership;
    private readonly bool allowTraverse;
    private readonly bool allowWrite;
    private readonly bool allowWriteAttributes;
    private readonly bool allowWriteData;
    private readonly bool allowWriteExtendedAttributes;
    /// <summary>
    /// Deny counterparts of the allow flags, filled the same way from Deny rules and stored
    /// separately from them; nothing here weighs a deny flag against its allow flag.
    /// </summary>
    private readonly bool denyAppendData;
    private readonly bool denyChangePermissions;
    private readonly bool denyCreateDirectories;
    private readonly bool denyCreateFiles;
    private readonly bool denyDelete;
    private readonly bool denyDeleteSubdirectoriesAndFiles;
    private readonly bool denyExecuteFile;
    private readonly bool denyFullControl;
    private readonly bool denyListDirectory;
    private readonly bool denyModify;
    private readonly bool denyRead;
    private readonly bool denyReadAndExecute;
    private readonly bool denyReadAttributes;
    private readonly bool denyReadData;
    private readonly bool denyReadExtendedAttributes;
    private readonly bool denyReadPermissions;
    private readonly bool denySynchronize;
    private readonly bool denyTakeOwnership;
    private readonly bool denyTraverse;
    private readonly bool denyWrite;
    private readonly bool denyWriteAttributes;
    private readonly bool denyWriteData;
    private readonly bool denyWriteExtendedAttributes;
    /// <summary>
    /// Path as passed in; it is read only to build the FileInfo in the constructor.
    /// </summary>
    private readonly string filePath;
    /// <summary>
    /// Its User SID and Groups decide which rules count. Groups is read whenever the rule list was
    /// obtained, even if the list is empty, so a null identity fails there.
    /// </summary>
    private readonly WindowsIdentity windowsIdentity;

    /// <summary>
    /// All reading happens here. Because the flags are readonly they cannot be refreshed later, and
    /// a change to the file's permissions needs a new instance.
    /// </summary>
    internal FileAccessInspector(string path, WindowsIdentity identity) {
        AuthorizationRuleCollection rules;
        int index;
        FileSystemAccessRule rule;
        filePath = path;
        windowsIdentity = identity;
        // Built outside the try, so an exception raised for a malformed path reaches the caller
        // instead of the catch below.
        var fileInfo = new FileInfo(filePath);

        // Only InvalidOperationException is caught, and silently. Flags set before it was thrown
        // keep their value and the rest stay false, so an instance can hold a partial result. Any
        // other exception type leaves the constructor.
        try {
            // Passing typeof(SecurityIdentifier) returns every identity as a SID, which lets each
            // rule be compared directly with windowsIdentity.User and the SIDs in Groups; the two
            // true arguments include explicit and inherited rules.
            AuthorizationRuleCollection accessRules = fileInfo.GetAccessControl().GetAccessRules(true, true, typeof (SecurityIdentifier));
            rules = accessRules;
            // First pass: rules that name the user account itself.
            for (index = 0; index < rules.Count; index++) {
                FileSystemAccessRule entry;
                // Rules read from a file's security descriptor come back as FileSystemAccessRule
                // objects, which is what this cast relies on.
                entry = (FileSystemAccessRule) rules[index];
                rule = entry;
                // IdentityReference's == operator compares by value, so a different SID object
                // with the same value still matches. Rules for other accounts are skipped here but
                // may match in the group pass.
                if (rule != null && windowsIdentity.User == rule.IdentityReference) {
                    // Deny rules set only deny flags; the Allow branch below repeats the same
                    // tests flag for flag.
                    if (AccessControlType.Deny.Equals(rule.AccessControlType)) {
                        // Each right is tested on its own, so one rule can set several flags. For
                        // example, a rule for which cw returns true for ReadData sets both
                        // denyListDirectory and denyReadData.
                        if (cw(FileSystemRights.AppendData, rule)) {
                            denyAppendData = true;
                        }
                        if (cw(FileSystemRights.ChangePermissions, rule)) {
                            denyChangePermissions = true;
                        }
                        // CreateDirectories has the same numeric value as AppendData in
                        // FileSystemRights, so testing AppendData here is the same as testing
                        // CreateDirectories. denyAppendData and denyCreateDirectories come from
                        // the same call.
                        if (cw(FileSystemRights.AppendData, rule)) {
                            denyCreateDirectories = true;
                        }
                        // CreateFiles and WriteData are one value in FileSystemRights, so this
                        // test and the later denyWriteData test look at the same bit.
                        if (cw(FileSystemRights.WriteData, rule)) {
                            denyCreateFiles = true;
                        }
                        if (cw(FileSystemRights.Delete, rule)) {
                            denyDelete = true;
                        }
                        if (cw(FileSystemRights.DeleteSubdirectoriesAndFiles, rule)) {
                            denyDeleteSubdirectoriesAndFiles = true;
                        }
                        if (cw(FileSystemRights.ExecuteFile, rule)) {
                            denyExecuteFile = true;
                        }
                        // FullControl, Modify, Read, ReadAndExecute and Write are composite masks
                        // that combine several single rights. Each still gets its own flag, which
                        // depends only on cw's answer for that composite value.
                        if (cw(FileSystemRights.FullControl, rule)) {
                            denyFullControl = true;
                        }
                        // ListDirectory and ReadData share one value in FileSystemRights, which is
                        // why ReadData is tested for denyListDirectory.
                        if (cw(FileSystemRights.ReadData, rule)) {
                            denyListDirectory = true;
                        }
                        if (cw(FileSystemRights.Modify, rule)) {
                            denyModify = true;
                        }
                        if (cw(FileSystemRights.Read, rule)) {
                            denyRead = true;
                        }
                        if (cw(FileSystemRights.ReadAndExecute, rule)) {
                            denyReadAndExecute = true;
                        }
                        if (cw(FileSystemRights.ReadAttributes, rule)) {
                            denyReadAttributes = true;
                        }
                        if (cw(FileSystemRights.ReadData, rule)) {
                            denyReadData = true;
                        }
                        if (cw(FileSystemRights.ReadExtendedAttributes, rule)) {
                            denyReadExtendedAttributes = true;
                        }
                        if (cw(FileSystemRights.ReadPermissions, rule)) {
                            denyReadPermissions = true;
                        }
                        if (cw(FileSystemRights.Synchronize, rule)) {
                            denySynchronize = true;
                        }
                        if (cw(FileSystemRights.TakeOwnership, rule)) {
                            denyTakeOwnership = true;
                        }
                        // Traverse and ExecuteFile share one value, so denyTraverse and
                        // denyExecuteFile come from the same test.
                        if (cw(FileSystemRights.ExecuteFile, rule)) {
                            denyTraverse = true;
                        }
                        if (cw(FileSystemRights.Write, rule)) {
                            denyWrite = true;
                        }
                        if (cw(FileSystemRights.WriteAttributes, rule)) {
                            denyWriteAttributes = true;
                        }
                        if (cw(FileSystemRights.WriteData, rule)) {
                            denyWriteData = true;
                        }
                        if (cw(FileSystemRights.WriteExtendedAttributes, rule)) {
                            denyWriteExtendedAttributes = true;
                        }
                    } else if (AccessControlType.Allow.Equals(rule.AccessControlType)) {
                        // Same sequence as the deny block, including the shared-value pairs:
                        // AppendData for CreateDirectories, WriteData for CreateFiles, ReadData
                        // for ListDirectory and ExecuteFile for Traverse.
                        if (cw(FileSystemRights.AppendData, rule)) {
                            allowAppendData = true;
                        }
                        if (cw(FileSystemRights.ChangePermissions, rule)) {
                            allowChangePermissions = true;
                        }
                        if (cw(FileSystemRights.AppendData, rule)) {
                            allowCreateDirectories = true;
                        }
                        if (cw(FileSystemRights.WriteData, rule)) {
                            allowCreateFiles = true;
                        }
                        if (cw(FileSystemRights.Delete, rule)) {
                            allowDelete = true;
                        }
                        if (cw(FileSystemRights.DeleteSubdirectoriesAndFiles, rule)) {
                            allowDeleteSubdirectoriesAndFiles = true;
                        }
                        if (cw(FileSystemRights.ExecuteFile, rule)) {
                            allowExecuteFile = true;
                        }
                        // allowFullControl reflects only cw's answer for the FullControl mask and
                        // is set independently of the single-right allow flags.
                        if (cw(FileSystemRights.FullControl, rule)) {
                            allowFullControl = true;
                        }
                        if (cw(FileSystemRights.ReadData, rule)) {
                            allowListDirectory = true;
                        }
                        if (cw(FileSystemRights.Modify, rule)) {
                            allowModify = true;
                        }
                        if (cw(FileSystemRights.Read, rule)) {
                            allowRead = true;
                        }
                        if (cw(FileSystemRights.ReadAndExecute, rule)) {
                            allowReadAndExecute = true;
                        }
                        if (cw(FileSystemRights.ReadAttributes, rule)) {
                            allowReadAttributes = true;
                        }
                        if (cw(FileSystemRights.ReadData, rule)) {
                            allowReadData = true;
                        }
                        if (cw(FileSystemRights.ReadExtendedAttributes, rule)) {
                            allowReadExtendedAttributes = true;
                        }
                        if (cw(FileSystemRights.ReadPermissions, rule)) {
                            allowReadPermissions = true;
                        }
                        if (cw(FileSystemRights.Synchronize, rule)) {
                            allowSynchronize = true;
                        }
                        if (cw(FileSystemRights.TakeOwnership, rule)) {
                            allowTakeOwnership = true;
                        }
                        if (cw(FileSystemRights.ExecuteFile, rule)) {
                            allowTraverse = true;
                        }
                        if (cw(FileSystemRights.Write, rule)) {
                            allowWrite = true;
                        }
                        if (cw(FileSystemRights.WriteAttributes, rule)) {
                            allowWriteAttributes = true;
                        }
                        if (cw(FileSystemRights.WriteData, rule)) {
                            allowWriteData = true;
                        }
                        if (cw(FileSystemRights.WriteExtendedAttributes, rule)) {
                            allowWriteExtendedAttributes = true;
                        }
                    }
                }
            }
            // Second pass: rules that apply through group membership. If Groups is null this pass
            // is skipped, and only the rules for the user count.
            IdentityReferenceCollection groups = windowsIdentity.Groups;
            if (groups != null) {
                // The full rule list is scanned again for each group, so the work grows with
                // groups times rules. A rule that matched in the user pass and matches again here
                // changes nothing, because flags are only ever set to true.
                foreach (IdentityReference group in groups) {
                    int groupIndex;
                    // Reuses the rules collection fetched above instead of reading the file again.
                    for (groupIndex = 0; groupIndex < rules.Count; groupIndex++) {
                        FileSystemAccessRule groupRule;
                        groupRule = (FileSystemAccessRule) rules[groupIndex];
                        // Equals on the group compares SIDs by value, as the user check does, and
                        // null entries are skipped here as well.
                        if (groupRule != null && group.Equals(groupRule.IdentityReference)) {
                            // Sets the same flags from the same rights as the user deny block, so
                            // a right denied to any of the identity's groups is recorded just as
                            // if it were denied to the user.
                            if (AccessControlType.Deny.Equals(groupRule.AccessControlType)) {
                                if (cw(FileSystemRights.AppendData, groupRule)) {
                                    denyAppendData = true;
                                }
                                if (cw(FileSystemRights.ChangePermissions, groupRule)) {
                                    denyChangePermissions = true;
                                }
                                if (cw(FileSystemRights.AppendData, groupRule)) {
                                    denyCreateDirectories = true;
                                }
                                if (cw(FileSystemRights.WriteData, groupRule)) {
                                    denyCreateFiles = true;
                                }
                                if (cw(FileSystemRights.Delete, groupRule)) {
                                    denyDelete = true;
                                }
                                if (cw(FileSystemRights.DeleteSubdirectoriesAndFiles, groupRule)) {
                                    denyDeleteSubdirectoriesAndFiles = true;
                                }
                                if (cw(FileSystemRights.ExecuteFile, groupRule)) {
                                    denyExecuteFile = true;
                                }
                                if (cw(FileSystemRights.FullControl, groupRule)) {
                                    denyFullControl = true;
                                }
                                if (cw(FileSystemRights.ReadData, groupRule)) {
                                    denyListDirectory = true;
                                }
                                if (cw(FileSystemRights.Modify, groupRule)) {
                                    denyModify = true;
                                }
                                if (cw(FileSystemRights.Read, groupRule)) {
                                    denyRead = true;
                                }
                                if (cw(FileSystemRights.ReadAndExecute, groupRule)) {
                                    denyReadAndExecute = true;
                                }
                                if (cw(FileSystemRights.ReadAttributes, groupRule)) {
                                    denyReadAttributes = true;
                                }
                                if (cw(FileSystemRights.ReadData, groupRule)) {
                                    denyReadData = true;
                                }
                                if (cw(FileSystemRights.ReadExtendedAttributes, groupRule)) {
                                    denyReadExtendedAttributes = true;
                                }
                                if (cw(FileSystemRights.ReadPermissions, groupRule)) {
                                    denyReadPermissions = true;
                                }
                                if (cw(FileSystemRights.Synchronize, groupRule)) {
                                    denySynchronize = true;
                                }
                                if (cw(FileSystemRights.TakeOwnership, groupRule)) {
                                    denyTakeOwnership = true;
                                }
                                if (cw(FileSystemRights.ExecuteFile, groupRule)) {
                                    denyTraverse = true;
                                }
                                if (cw(FileSystemRights.Write, groupRule)) {
                                    denyWrite = true;
                                }
                                if (cw(FileSystemRights.WriteAttributes, groupRule)) {
                                    denyWriteAttributes = true;
                                }
                                if (cw(FileSystemRights.WriteData, groupRule)) {
                                    denyWriteData = true;
                                }
                                if (cw(FileSystemRights.WriteExtendedAttributes, groupRule)) {
                                    denyWriteExtendedAttributes = true;
                                }
                            } else if (AccessControlType.Allow.Equals(groupRule.AccessControlType)) {
                                // Allow branch for group rules, mirroring the user allow block.
                                // Because allow and deny are gathered separately, a group rule
                                // allowing Write and a user rule denying it leave both allowWrite
                                // and denyWrite true.
                                if (cw(FileSystemRights.AppendData, groupRule)) {
                                    allowAppendData = true;
                                }
                                if (cw(FileSystemRights.ChangePermissions, groupRule)) {
                                    allowChangePermissions = true;
                                }
                                if (cw(FileSystemRights.AppendData, groupRule)) {
                                    allowCreateDirectories = true;
                                }
                                if (cw(FileSystemRights.WriteData, groupRule)) {
                                    allowCreateFiles = true;
                                }
                                if (cw(FileSystemRights.Delete, groupRule)) {
                                    allowDelete = true;
                                }
                                if (cw(FileSystemRights.DeleteSubdirectoriesAndFiles, groupRule)) {
                                    allowDeleteSubdirectoriesAndFiles = true;
                                }
                                if (cw(FileSystemRights.ExecuteFile, groupRule)) {
                                    allowExecuteFile = true;
                                }
                                if (cw(FileSystemRights.FullControl, groupRule)) {
                                    allowFullControl = true;
                                }
                                if (cw(FileSystemRights.ReadData, groupRule)) {
                                    allowListDirectory = true;
                                }
                                if (cw(FileSystemRights.Modify, groupRule)) {
                                    allowModify = true;
                                }
                                if (cw(FileSystemRights.Read, groupRule)) {
                                    allowRead = true;
                                }
                                if (cw(FileSystemRights.ReadAndExecute, groupRule)) {
                                    allowReadAndExecute = true;
                                }
                                if (cw(FileSystemRights.ReadAttributes, groupRule)) {
                                    allowReadAttributes = true;
                                }
                                if (cw(FileSystemRights.ReadData, groupRule)) {
                                    allowReadData = true;
                                }
                                if (cw(FileSystemRights.ReadExtendedAttributes, groupRule)) {
                                    allowReadExtendedAttributes = true;
                                }
                                if (cw(FileSystemRights.ReadPermissions, groupRule)) {
                                    allowReadPermissions = true;
                                }
                                if (cw(FileSystemRights.Synchronize, groupRule)) {
                                    allowSynchronize = true;
                                }
                                if (cw(FileSystemRights.TakeOwnership, groupRule)) {
                                    allowTakeOwnership = true;
                                }
                                if (cw(FileSystemRights.ExecuteFile, groupRule)) {
                                    allowTraverse = true;
                                }
                                if (cw(FileSystemRights.Write, groupRule)) {
                                    allowWrite = true;
                                }
                                if (cw(FileSystemRights.WriteAttributes, groupRule)) {
                                    allowWriteAttributes = true;
                                }
                                if (cw(FileSystemRights.WriteData, groupRule)) {
                                    allowWriteData = true;
                                }
                                if (cw(FileSystemRights.WriteExtendedAttributes, groupRule)) {
                                    // This is the last test of the group pass. After every group
                                    // has been compared with every rule the constructor returns,
                                    // and after a caught InvalidOperationException it returns
                                    // early with the flags already set.
                                    allowWriteExtendedAttributes = true;
                                }
                            }
                        }
                    }
                }
            }
        } catch (InvalidOperationException) {
        }
    }
}

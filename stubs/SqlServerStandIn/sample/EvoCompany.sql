-- Sample Evolution company database for the stand-in: the branch table that frmEvoConnInfo reads.
CREATE TABLE _etblBranch (
    idBranch INT NOT NULL PRIMARY KEY,
    cBranchCode VARCHAR(20) NOT NULL,
    cBranchDescription VARCHAR(100) NOT NULL,
    bBranchActive BIT NOT NULL
)
GO
INSERT INTO _etblBranch (idBranch, cBranchCode, cBranchDescription, bBranchActive) VALUES (1, 'HO', 'Head Office', 1);
INSERT INTO _etblBranch (idBranch, cBranchCode, cBranchDescription, bBranchActive) VALUES (2, 'CPT', 'Cape Town', 1);
INSERT INTO _etblBranch (idBranch, cBranchCode, cBranchDescription, bBranchActive) VALUES (3, 'DBN', 'Durban', 0);
INSERT INTO _etblBranch (idBranch, cBranchCode, cBranchDescription, bBranchActive) VALUES (4, 'JHB', '', 1);
GO
